/*
 * Reads the XSETAPTGeneral rows that belong to one XSet header and returns them as a typed table
 * of APTGeneralRow objects. Load sends a query parameterised on the header ID through the supplied
 * CDatabase and resolves each column's ordinal once. It then copies every reader row, field by
 * field, into a new row object. Rows land in the table in the order the reader yields them,
 * because the SQL has no ORDER BY.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class APTGeneralLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The table is created before the query runs, so a header with no matching rows yields
            // an empty table, not null.
            var results = new XSetTable<APTGeneralRow>();

            const string sql = 
                @"SELECT XSetID, ParentXSETID, LinkInd, BalanceDue, Section2Cov, LossIn3Yrs, HistoryAmt, APTCustomerCd, NewRenewalInd, RtgState, ProducerNameCd, APTFrmId, WIPNo
                FROM XSETAPTGeneral
                WHERE XSETHeaderID = @XSETHeaderID";
            // The command is built with no connection; database.ExecuteReader is what runs it.
            var cmd = new SqlCommand(sql);
            // The header ID is bound as a typed Int parameter instead of being spliced into the
            // SQL text.
            SqlParameter headerIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIDParam.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Ordinals are looked up once, before the loop, so each row reads by index;
                // GetOrdinal throws if a selected column name is absent from the result.
                int xsetIDCol = reader.GetOrdinal("XSetID"); 
                int parentXSETIDCol = reader.GetOrdinal("ParentXSETID"); 
                int linkIndCol = reader.GetOrdinal("LinkInd"); 
                int balanceDueCol = reader.GetOrdinal("BalanceDue"); 
                int section2CovCol = reader.GetOrdinal("Section2Cov"); 
                int lossIn3YrsCol = reader.GetOrdinal("LossIn3Yrs"); 
                int historyAmtCol = reader.GetOrdinal("HistoryAmt"); 
                int aPTCustomerCdCol = reader.GetOrdinal("APTCustomerCd"); 
                int newRenewalIndCol = reader.GetOrdinal("NewRenewalInd"); 
                int rtgStateCol = reader.GetOrdinal("RtgState"); 
                int producerNameCdCol = reader.GetOrdinal("ProducerNameCd"); 
                int aPTFrmIdCol = reader.GetOrdinal("APTFrmId"); 
                int wIPNoCol = reader.GetOrdinal("WIPNo"); 
                while (reader.Read())
                {
                    var xset = new APTGeneralRow();
                    // XSetID is read with plain GetInt32, so a NULL there throws; every other
                    // column goes through a nullable or defaultable helper.
                    xset.XSetID = reader.GetInt32(xsetIDCol); 
                    xset.ParentXSETID = reader.GetNullableInt32(parentXSETIDCol); 
                    xset.LinkInd = reader.GetNullableInt32(linkIndCol); 
                    xset.BalanceDue = reader.GetNullableInt32(balanceDueCol); 
                    xset.Section2Cov = reader.GetDefaultableString(section2CovCol); 
                    xset.LossIn3Yrs = reader.GetDefaultableString(lossIn3YrsCol); 
                    xset.HistoryAmt = reader.GetNullableInt32(historyAmtCol); 
                    xset.APTCustomerCd = reader.GetDefaultableString(aPTCustomerCdCol); 
                    xset.NewRenewalInd = reader.GetDefaultableString(newRenewalIndCol); 
                    xset.RtgState = reader.GetDefaultableString(rtgStateCol); 
                    xset.ProducerNameCd = reader.GetDefaultableString(producerNameCdCol); 
                    xset.APTFrmId = reader.GetDefaultableString(aPTFrmIdCol); 
                    xset.WIPNo = reader.GetDefaultableString(wIPNoCol); 
                    results.Add(xset);
                }
            }

            return results;
        }
    }
}
