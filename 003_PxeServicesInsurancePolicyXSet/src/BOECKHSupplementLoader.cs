/*
 * Reads the XSETBOECKHSupplement rows of one XSET header into a typed table of
 * BOECKHSupplementRow. Load runs one parameterized SELECT, resolves the nine column ordinals once,
 * then copies each record into a new row and adds it. A header with no rows gives an empty table.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class BOECKHSupplementLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<BOECKHSupplementRow>();

            // There is no ORDER BY, so the table keeps the server's row order, which is not
            // guaranteed. The nine names here must match the GetOrdinal calls below.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, HillsideCd, BaseCostAmt, TotalBaseCostAmt, TotalAddFeature, TotalOtherAddFeature, OtherFeaturesDesc
                FROM XSETBOECKHSupplement
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameterXSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                // Ordinals follow the SELECT list, so XSetID is 0 and OtherFeaturesDesc is 8. A
                // name missing from the SELECT makes GetOrdinal throw before any row is read.
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int hillsideCdOrdinal = reader.GetOrdinal("HillsideCd");
                int baseCostAmtOrdinal = reader.GetOrdinal("BaseCostAmt");
                int totalBaseCostAmtOrdinal = reader.GetOrdinal("TotalBaseCostAmt");
                int totalAddFeatureOrdinal = reader.GetOrdinal("TotalAddFeature");
                int totalOtherAddFeatureOrdinal = reader.GetOrdinal("TotalOtherAddFeature");
                int otherFeaturesDescOrdinal = reader.GetOrdinal("OtherFeaturesDesc");
                while (reader.Read())
                {
                    var row = new BOECKHSupplementRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.HillsideCd = reader.GetDefaultableString(hillsideCdOrdinal);
                    // Both base cost columns are read as decimals, while the two feature totals
                    // below are read as Int32.
                    row.BaseCostAmt = reader.GetNullableDecimal(baseCostAmtOrdinal);
                    row.TotalBaseCostAmt = reader.GetNullableDecimal(totalBaseCostAmtOrdinal);
                    row.TotalAddFeature = reader.GetNullableInt32(totalAddFeatureOrdinal);
                    row.TotalOtherAddFeature = reader.GetNullableInt32(totalOtherAddFeatureOrdinal);
                    row.OtherFeaturesDesc = reader.GetDefaultableString(otherFeaturesDescOrdinal);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
