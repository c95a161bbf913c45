/*
 * Loads the XSETLiabilityInfo rows of one XSet header into an XSetTable<LiabilityInfoRow>. The
 * table carries only linkage: each row has its XSetID plus nullable reference, link and package
 * reference ids, copied from the reader without being followed or checked. One query runs per
 * call, ordinals are resolved once, and an empty result returns an empty table.
 */
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class LiabilityInfoLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<LiabilityInfoRow> xsetTable = new XSetTable<LiabilityInfoRow>();

            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PkgRefXSETID
                FROM XSETLiabilityInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int refXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int pkgRefXSETIDOrdinal = reader.GetOrdinal("PkgRefXSETID");

                while (reader.Read())
                {
                    LiabilityInfoRow row = new LiabilityInfoRow();

                    // XSetID is the only column read without a nullable helper, so it must be
                    // present on every row.
                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(refXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.PkgRefXSETID = reader.GetNullableInt32(pkgRefXSETIDOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
