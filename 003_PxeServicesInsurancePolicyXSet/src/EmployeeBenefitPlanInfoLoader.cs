/*
 * Loads the XSETEmployeeBenefitPlanInfo rows for one XSet header into an XSetTable of
 * EmployeeBenefitPlanInfoRow. It follows the same sequence as the other loaders: a typed header
 * parameter, ten ordinals resolved once, and one new row per record appended in reader order.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class EmployeeBenefitPlanInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<EmployeeBenefitPlanInfoRow>();
            // Rows here link through RefXSETID, not ParentXSETID. The SELECT order gives XSetID
            // ordinal 0 and NumHPAssets ordinal 9.
            var command = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, ERISAInd, PlanName, AssetValAmt, NumPlanParticipants, NumEmployees, StateLSFRInd, NumHPAssets
                FROM XSETEmployeeBenefitPlanInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            var xsetHeaderIDParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIDParam.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(command))
            {
                // A column renamed in the SQL but not here makes GetOrdinal throw
                // IndexOutOfRangeException before the loop starts.
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int refXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int eRISAIndOrdinal = reader.GetOrdinal("ERISAInd");
                int planNameOrdinal = reader.GetOrdinal("PlanName");
                int assetValAmtOrdinal = reader.GetOrdinal("AssetValAmt");
                int numPlanParticipantsOrdinal = reader.GetOrdinal("NumPlanParticipants");
                int numEmployeesOrdinal = reader.GetOrdinal("NumEmployees");
                int stateLSFRIndOrdinal = reader.GetOrdinal("StateLSFRInd");
                int numHPAssetsOrdinal = reader.GetOrdinal("NumHPAssets");

                while (reader.Read())
                {
                    var row = new EmployeeBenefitPlanInfoRow();

                    // XSetID alone uses the plain GetInt32 and so must be present in every row.
                    // The other columns go through nullable or defaultable helpers.
                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(refXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.ERISAInd = reader.GetDefaultableString(eRISAIndOrdinal);
                    row.PlanName = reader.GetDefaultableString(planNameOrdinal);
                    row.AssetValAmt = reader.GetNullableDecimal(assetValAmtOrdinal);
                    row.NumPlanParticipants = reader.GetNullableInt32(numPlanParticipantsOrdinal);
                    row.NumEmployees = reader.GetNullableInt32(numEmployeesOrdinal);
                    row.StateLSFRInd = reader.GetDefaultableString(stateLSFRIndOrdinal);
                    // NumHPAssets is the last of the ten columns and is read as a nullable
                    // integer, like the other count columns.
                    row.NumHPAssets = reader.GetNullableInt32(numHPAssetsOrdinal);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
