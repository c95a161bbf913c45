/*
 * Loads the XSETIdRef rows of one XSet header into an XSetTable<IdRefRow>. Each row pairs a node
 * name with an XSet id on both the Id side and the IdRef side, and it also carries a package
 * reference id. Load copies these values as read and does not resolve or check the references. One
 * query runs per call, ordinals are resolved once, and each reader row becomes one row object.
 */
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class IdRefLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<IdRefRow> xsetTable = new XSetTable<IdRefRow>();

            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, PKGRefXSETID, IdNodeName, IdXSETID, IdRefNodeName, IdRefXSETID
                FROM XSETIdRef
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int pKGRefXSETIDOrdinal = reader.GetOrdinal("PKGRefXSETID");
                int idNodeNameOrdinal = reader.GetOrdinal("IdNodeName");
                int idXSETIDOrdinal = reader.GetOrdinal("IdXSETID");
                int idRefNodeNameOrdinal = reader.GetOrdinal("IdRefNodeName");
                int idRefXSETIDOrdinal = reader.GetOrdinal("IdRefXSETID");

                while (reader.Read())
                {
                    IdRefRow row = new IdRefRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.PKGRefXSETID = reader.GetNullableInt32(pKGRefXSETIDOrdinal);
                    row.IdNodeName = reader.GetDefaultableString(idNodeNameOrdinal);
                    // IdXSETID and IdRefXSETID are read as nullable ints, apart from their
                    // node-name strings, so a row can carry a node name without an id.
                    row.IdXSETID = reader.GetNullableInt32(idXSETIDOrdinal);
                    row.IdRefNodeName = reader.GetDefaultableString(idRefNodeNameOrdinal);
                    row.IdRefXSETID = reader.GetNullableInt32(idRefXSETIDOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
