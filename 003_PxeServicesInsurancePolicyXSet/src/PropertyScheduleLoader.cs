/*
 * Loads the XSETPropertySchedule records of one XSET header into an XSetTable of
 * PropertyScheduleRow objects. Load binds the header ID as a parameter and executes the query
 * through the supplied CDatabase. It maps the sixteen selected columns to ordinals once, then
 * fills one row per record and appends it. The reader lives only inside the using block, so the
 * returned table is fully populated before the reader is disposed.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class PropertyScheduleLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns the concrete XSetTable&lt;PropertyScheduleRow&gt; through the XSetTableBase
        /// return type declared by the base loader.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<PropertyScheduleRow> table = new XSetTable<PropertyScheduleRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, FixedId, IsSummaryInd, ItemValuationTcd, Amt, PropertyClsCd, TerritoryCd, ValuationTcd, SummaryNo, NumItems, PrevLocNo, ACORDAppraisalInd, AppraisalInd
                FROM XSETPropertySchedule
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                // All sixteen ordinals are resolved before reading. Adding a column to the SELECT
                // needs a matching GetOrdinal here and an assignment in the loop, or the new value
                // is never read.
                int indXSetID = reader.GetOrdinal("XSetID");
                int indRefXSETID = reader.GetOrdinal("RefXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indPKGRefXSETID = reader.GetOrdinal("PKGRefXSETID");
                int indFixedId = reader.GetOrdinal("FixedId");
                int indIsSummaryInd = reader.GetOrdinal("IsSummaryInd");
                int indItemValuationTcd = reader.GetOrdinal("ItemValuationTcd");
                int indAmt = reader.GetOrdinal("Amt");
                int indPropertyClsCd = reader.GetOrdinal("PropertyClsCd");
                int indTerritoryCd = reader.GetOrdinal("TerritoryCd");
                int indValuationTcd = reader.GetOrdinal("ValuationTcd");
                int indSummaryNo = reader.GetOrdinal("SummaryNo");
                int indNumItems = reader.GetOrdinal("NumItems");
                int indPrevLocNo = reader.GetOrdinal("PrevLocNo");
                int indACORDAppraisalInd = reader.GetOrdinal("ACORDAppraisalInd");
                int indAppraisalInd = reader.GetOrdinal("AppraisalInd");

                // Each Read advances to the next record. Rows are appended in reader order, and
                // with no ORDER BY in the query, that order is whatever the server returns.
                while (reader.Read())
                {
                    PropertyScheduleRow row = new PropertyScheduleRow();
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.RefXSETID = reader.GetNullableInt32(indRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    row.PKGRefXSETID = reader.GetNullableInt32(indPKGRefXSETID);
                    row.FixedId = reader.GetDefaultableString(indFixedId);
                    row.IsSummaryInd = reader.GetDefaultableString(indIsSummaryInd);
                    row.ItemValuationTcd = reader.GetDefaultableString(indItemValuationTcd);
                    // Amt is the only decimal in this row. The numeric counters further down use
                    // the 16-bit helper instead.
                    row.Amt = reader.GetNullableDecimal(indAmt);
                    row.PropertyClsCd = reader.GetDefaultableString(indPropertyClsCd);
                    row.TerritoryCd = reader.GetDefaultableString(indTerritoryCd);
                    row.ValuationTcd = reader.GetDefaultableString(indValuationTcd);
                    // SummaryNo, NumItems and PrevLocNo are read as 16-bit values and widened to
                    // int?; the column type must stay smallint for GetNullableInt16 to match, and
                    // a NULL stays null.
                    row.SummaryNo = reader.GetNullableInt16(indSummaryNo);
                    row.NumItems = reader.GetNullableInt16(indNumItems);
                    row.PrevLocNo = reader.GetNullableInt16(indPrevLocNo);
                    row.ACORDAppraisalInd = reader.GetDefaultableString(indACORDAppraisalInd);
                    row.AppraisalInd = reader.GetDefaultableString(indAppraisalInd);

                    // If any field read throws, the exception leaves Load through the using block,
                    // which disposes the reader, and no table is returned.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
