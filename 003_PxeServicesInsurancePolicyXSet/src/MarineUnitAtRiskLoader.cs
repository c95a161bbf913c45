/*
 * Reads the inland marine unit rows for one XSET header, 19 columns each, into an XSetTable of
 * MarineUnitAtRiskRow and returns it as XSetTableBase. Like the location rows, these link through
 * RefXSETID rather than a ParentXSETID. The flow is the same as the other loaders: bind the header
 * ID, resolve every ordinal by name once, then copy each reader record into a new row added in
 * reader order.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data;
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class MarineUnitAtRiskLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<MarineUnitAtRiskRow> marineUnitAtRiskTable = new XSetTable<MarineUnitAtRiskRow>();

            SqlCommand cmd = new SqlCommand
            (@"SELECT XSetID, LinkInd, RefXSETID, FixedId, SequenceNo, InlandMarineCd, InlandMarineSubCd, StatisticalPlanCd, BlanketNo, ScheduledCd, DupRecordsInd, DupRecordsPct, BldgSection, RecordsKeptPeriod, NumItems, RetailPct, WholesalePct, ManufacturingPct, InsurancePct
                FROM XSETMarineUnitAtRisk
                WHERE XSETHeaderID = @XSETHeaderID");
            
            // The header ID is bound as a typed Int parameter matching the @XSETHeaderID
            // placeholder.
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDIndex = reader.GetOrdinal("XSetID");
                // LinkInd is resolved before RefXSETID here. Because lookup is by name, these
                // lines need not follow the SELECT order, but each name must exist in it or
                // GetOrdinal throws.
                int linkIndIndex = reader.GetOrdinal("LinkInd");
                int refXSETIDIndex = reader.GetOrdinal("RefXSETID");
                int fixedIdIndex = reader.GetOrdinal("FixedId");
                int sequenceNoIndex = reader.GetOrdinal("SequenceNo");
                int inlandMarineCdIndex = reader.GetOrdinal("InlandMarineCd");
                int inlandMarineSubCdIndex = reader.GetOrdinal("InlandMarineSubCd");
                int statisticalPlanCdIndex = reader.GetOrdinal("StatisticalPlanCd");
                int blanketNoIndex = reader.GetOrdinal("BlanketNo");
                int scheduledCdIndex = reader.GetOrdinal("ScheduledCd");
                int dupRecordsIndIndex = reader.GetOrdinal("DupRecordsInd");
                int dupRecordsPctIndex = reader.GetOrdinal("DupRecordsPct");
                int bldgSectionIndex = reader.GetOrdinal("BldgSection");
                int recordsKeptPeriodIndex = reader.GetOrdinal("RecordsKeptPeriod");
                int numItemsIndex = reader.GetOrdinal("NumItems");
                int retailPctIndex = reader.GetOrdinal("RetailPct");
                int wholesalePctIndex = reader.GetOrdinal("WholesalePct");
                int manufacturingPctIndex = reader.GetOrdinal("ManufacturingPct");
                int insurancePctIndex = reader.GetOrdinal("InsurancePct");

                while (reader.Read())
                {
                    MarineUnitAtRiskRow newRow = new MarineUnitAtRiskRow();
                    // XSetID is the only column read with plain GetInt32, so the code expects it
                    // to be filled.
                    newRow.XSetID = reader.GetInt32(xsetIDIndex);
                    newRow.LinkInd = reader.GetNullableInt32(linkIndIndex);
                    newRow.RefXSETID = reader.GetNullableInt32(refXSETIDIndex);
                    newRow.FixedId = reader.GetDefaultableString(fixedIdIndex);
                    // SequenceNo and BlanketNo are nullable 32-bit integers, and RecordsKeptPeriod
                    // below is read the same way.
                    newRow.SequenceNo = reader.GetNullableInt32(sequenceNoIndex);
                    newRow.InlandMarineCd = reader.GetDefaultableString(inlandMarineCdIndex);
                    newRow.InlandMarineSubCd = reader.GetDefaultableString(inlandMarineSubCdIndex);
                    newRow.StatisticalPlanCd = reader.GetDefaultableString(statisticalPlanCdIndex);
                    newRow.BlanketNo = reader.GetNullableInt32(blanketNoIndex);
                    newRow.ScheduledCd = reader.GetDefaultableString(scheduledCdIndex);
                    // DupRecordsInd is a string indicator read independently of DupRecordsPct, and
                    // this code does not check one against the other.
                    newRow.DupRecordsInd = reader.GetDefaultableString(dupRecordsIndIndex);
                    // DupRecordsPct is read as a decimal, so a value such as 12.5 keeps its
                    // fraction. The four percentage columns below use the 16-bit integer reader
                    // and hold whole numbers only.
                    newRow.DupRecordsPct = reader.GetNullableDecimal(dupRecordsPctIndex);
                    newRow.BldgSection = reader.GetDefaultableString(bldgSectionIndex);
                    newRow.RecordsKeptPeriod = reader.GetNullableInt32(recordsKeptPeriodIndex);
                    newRow.NumItems = reader.GetNullableInt16(numItemsIndex);
                    // RetailPct, WholesalePct, ManufacturingPct and InsurancePct are read one by
                    // one; this code does not check that they add up to 100.
                    newRow.RetailPct = reader.GetNullableInt16(retailPctIndex);
                    newRow.WholesalePct = reader.GetNullableInt16(wholesalePctIndex);
                    newRow.ManufacturingPct = reader.GetNullableInt16(manufacturingPctIndex);
                    newRow.InsurancePct = reader.GetNullableInt16(insurancePctIndex);

                    marineUnitAtRiskTable.Add(newRow);
                }
            }
            // Returns an empty table when the header has no marine unit rows.
            return marineUnitAtRiskTable;
        }
    }
}
