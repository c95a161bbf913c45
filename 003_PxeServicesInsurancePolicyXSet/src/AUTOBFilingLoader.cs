/*
 * Loads the XSETAUTOBFiling rows for one XSet header into an XSetTable of AUTOBFilingRow objects.
 * The query is parameterised on the header ID and runs through the supplied CDatabase. Column
 * ordinals are resolved once, and each reader row is then copied into a new row object and
 * appended in the order the database returns it.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class AUTOBFilingLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var results = new XSetTable<AUTOBFilingRow>();

            const string sql = 
                @"SELECT XSetID, ParentXSetID, LinkInd, FilingTCd, StateProvCd, LiabDocketNo, DOTRatingApplInd, LiabAuthType, CargoAuthType, CargoDocketNo, BaseStateProvCd
                FROM XSETAUTOBFiling
                WHERE XSETHeaderID = @XSETHeaderID";
            var cmd = new SqlCommand(sql);
            // Binding the header ID as an Int parameter keeps the value out of the SQL text.
            SqlParameter headerIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIDParam.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Ordinals are resolved before the first Read, so a missing or renamed column
                // fails at once, even when no rows match.
                int xsetIDCol = reader.GetOrdinal("XSetID"); 
                int parentXSetIDCol = reader.GetOrdinal("ParentXSetID"); 
                int linkIndCol = reader.GetOrdinal("LinkInd"); 
                int filingTCdCol = reader.GetOrdinal("FilingTCd"); 
                int stateProvCdCol = reader.GetOrdinal("StateProvCd"); 
                int liabDocketNoCol = reader.GetOrdinal("LiabDocketNo"); 
                int dOTRatingApplIndCol = reader.GetOrdinal("DOTRatingApplInd"); 
                int liabAuthTypeCol = reader.GetOrdinal("LiabAuthType"); 
                int cargoAuthTypeCol = reader.GetOrdinal("CargoAuthType"); 
                int cargoDocketNoCol = reader.GetOrdinal("CargoDocketNo"); 
                int baseStateProvCdCol = reader.GetOrdinal("BaseStateProvCd"); 
                while (reader.Read())
                {
                    var xset = new AUTOBFilingRow();
                    // A NULL XSetID makes GetInt32 throw and aborts the whole load; the partly
                    // built table is discarded.
                    xset.XSetID = reader.GetInt32(xsetIDCol); 
                    xset.ParentXSetID = reader.GetNullableInt32(parentXSetIDCol); 
                    xset.LinkInd = reader.GetNullableInt32(linkIndCol); 
                    xset.FilingTCd = reader.GetDefaultableString(filingTCdCol); 
                    xset.StateProvCd = reader.GetDefaultableString(stateProvCdCol); 
                    // The two docket numbers, LiabDocketNo and CargoDocketNo, are read as nullable
                    // decimals, not as strings or ints.
                    xset.LiabDocketNo = reader.GetNullableDecimal(liabDocketNoCol); 
                    xset.DOTRatingApplInd = reader.GetDefaultableString(dOTRatingApplIndCol); 
                    xset.LiabAuthType = reader.GetDefaultableString(liabAuthTypeCol); 
                    xset.CargoAuthType = reader.GetDefaultableString(cargoAuthTypeCol); 
                    xset.CargoDocketNo = reader.GetNullableDecimal(cargoDocketNoCol); 
                    xset.BaseStateProvCd = reader.GetDefaultableString(baseStateProvCdCol); 
                    results.Add(xset);
                }
            }

            return results;
        }
    }
}
