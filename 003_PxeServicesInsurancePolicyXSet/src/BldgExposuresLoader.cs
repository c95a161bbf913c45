/*
 * Loads the XSETBldgExposures rows for one XSet header into an XSetTable of BldgExposuresRow and
 * returns it as XSetTableBase. It uses the same query, ordinal lookup and per-record mapping steps
 * as the other XSet loaders.
 */
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class BldgExposuresLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BldgExposuresRow> xsetTable = new XSetTable<BldgExposuresRow>();

            // The exposure columns are a direction code, an integer distance and a free-text
            // description. Rows are restricted to the one header and are not ordered.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, DirectionTcd, Distance, Description
                FROM XSETBldgExposures
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter headerParm = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            headerParm.Value = xsetHeaderID;

            using (System.Data.IDataReader dr = database.ExecuteReader(cmd))
            {
                // Ordinals are looked up once, so each row is read by column index.
                int colXSetID = dr.GetOrdinal("XSetID");
                int colParentXSETID = dr.GetOrdinal("ParentXSETID");
                int colLinkInd = dr.GetOrdinal("LinkInd");
                int colDirectionTcd = dr.GetOrdinal("DirectionTcd");
                int colDistance = dr.GetOrdinal("Distance");
                int colDescription = dr.GetOrdinal("Description");

                while (dr.Read())
                {
                    BldgExposuresRow row = new BldgExposuresRow();
                    // XSetID is read with the plain GetInt32, so it must not be NULL.
                    row.XSetID = dr.GetInt32(colXSetID);
                    row.ParentXSETID = dr.GetNullableInt32(colParentXSETID);
                    row.LinkInd = dr.GetNullableInt32(colLinkInd);
                    row.DirectionTcd = dr.GetDefaultableString(colDirectionTcd);
                    // Distance is read as an integer through the nullable Int32 helper.
                    row.Distance = dr.GetNullableInt32(colDistance);
                    row.Description = dr.GetDefaultableString(colDescription);
                    xsetTable.Add(row);
                }
            }

            // With no matching rows, an empty table is returned.
            return xsetTable;

        }
    }
}
