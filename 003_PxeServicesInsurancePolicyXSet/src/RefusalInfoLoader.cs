/*
 * Loads the XSETRefusalInfo records of one XSET header into an XSetTable of RefusalInfoRow
 * objects, one row per record, each linked through ParentXSETID.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class RefusalInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<RefusalInfoRow> table = new XSetTable<RefusalInfoRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, RefusalDt
                FROM XSETRefusalInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            // The header ID is bound as an int parameter, so the SELECT text is the same for every
            // call.
            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                int indXSetID = reader.GetOrdinal("XSetID");
                int indParentXSETID = reader.GetOrdinal("ParentXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indRefusalDt = reader.GetOrdinal("RefusalDt");

                while (reader.Read())
                {
                    RefusalInfoRow row = new RefusalInfoRow();
                    // A NULL XSetID makes plain GetInt32 throw.
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(indParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    // RefusalDt is read with the nullable DateTime helper, unlike the integer link
                    // columns above.
                    row.RefusalDt = reader.GetNullableDateTime(indRefusalDt);

                    table.Add(row);
                }
            }

            // The table is returned even when it is empty.
            return table;
        }
    }
}
