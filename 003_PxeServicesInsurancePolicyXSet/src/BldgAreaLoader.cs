/*
 * Loads the XSETBldgArea rows for one XSet header into an XSetTable of BldgAreaRow and returns it
 * as XSetTableBase. It runs a parameterized query through CDatabase, resolves ordinals once, and
 * maps each record to a new row that it appends.
 */
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class BldgAreaLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BldgAreaRow> xsetTable = new XSetTable<BldgAreaRow>();

            // Only the XSETHeaderID filter is applied, so every building-area row of the header is
            // returned, in server order.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, BldgType, Area, Cost
                FROM XSETBldgArea
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter headerParm = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            headerParm.Value = xsetHeaderID;

            using (System.Data.IDataReader dr = database.ExecuteReader(cmd))
            {
                // Positions are resolved before the loop so that each record is read by index.
                int colXSetID = dr.GetOrdinal("XSetID");
                int colParentXSETID = dr.GetOrdinal("ParentXSETID");
                int colLinkInd = dr.GetOrdinal("LinkInd");
                int colBldgType = dr.GetOrdinal("BldgType");
                int colArea = dr.GetOrdinal("Area");
                int colCost = dr.GetOrdinal("Cost");

                while (dr.Read())
                {
                    BldgAreaRow row = new BldgAreaRow();
                    // Only XSetID is read unconditionally and without a null check.
                    row.XSetID = dr.GetInt32(colXSetID);
                    // A NULL parent is allowed and leaves ParentXSETID at its default.
                    if (!dr.IsDBNull(colParentXSETID))
                        row.ParentXSETID = dr.GetInt32(colParentXSETID);
                    // LinkInd and Area are integers and Cost is a decimal. These use the nullable
                    // helpers, unlike the explicit IsDBNull test used for ParentXSETID.
                    row.LinkInd = dr.GetNullableInt32(colLinkInd);
                    row.BldgType = dr.GetDefaultableString(colBldgType);
                    row.Area = dr.GetNullableInt32(colArea);
                    row.Cost = dr.GetNullableDecimal(colCost);
                    xsetTable.Add(row);
                }
            }

            // The table comes back empty when no areas match the header.
            return xsetTable;

        }
    }
}
