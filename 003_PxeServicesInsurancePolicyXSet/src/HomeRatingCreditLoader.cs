/*
 * Loads the XSETHomeRatingCredit rows of one XSet header into an XSetTable<HomeRatingCreditRow>,
 * using the same query, ordinal and copy steps as the other loaders here. Each row keeps its own
 * XSetID plus a nullable ParentXSetId, a LinkInd and a code string. A header with no matching rows
 * returns an empty table.
 */
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class HomeRatingCreditLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<HomeRatingCreditRow> xsetTable = new XSetTable<HomeRatingCreditRow>();

            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSetId, LinkInd, HomeRtgCdtCd
                FROM XSETHomeRatingCredit
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int parentXSetIdOrdinal = reader.GetOrdinal("ParentXSetId");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int homeRtgCdtCdOrdinal = reader.GetOrdinal("HomeRtgCdtCd");

                while (reader.Read())
                {
                    HomeRatingCreditRow row = new HomeRatingCreditRow();

                    // Only XSetID is read without a nullable helper, so only that column must be
                    // non-NULL; ParentXSetId and LinkInd come back as nullable ints.
                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.ParentXSetId = reader.GetNullableInt32(parentXSetIdOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.HomeRtgCdtCd = reader.GetDefaultableString(homeRtgCdtCdOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
