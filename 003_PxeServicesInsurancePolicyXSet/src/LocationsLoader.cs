/*
 * Reads the XSETLocations rows for one header into an XSetTable of LocationsRow and returns it as
 * XSetTableBase. Each row holds only identifiers: its own XSetID, a ParentXSETID, a ChildXSETID
 * and LinkInd, with no descriptive data.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data;
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class LocationsLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<LocationsRow> locationsTable = new XSetTable<LocationsRow>();

            SqlCommand cmd = new SqlCommand
            (@"SELECT XSetID, ParentXSETID, ChildXSETID, LinkInd
                FROM XSETLocations
                WHERE XSETHeaderID = @XSETHeaderID");
            
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDIndex = reader.GetOrdinal("XSetID");
                int parentXSETIDIndex = reader.GetOrdinal("ParentXSETID");
                int childXSETIDIndex = reader.GetOrdinal("ChildXSETID");
                int linkIndIndex = reader.GetOrdinal("LinkInd");

                while (reader.Read())
                {
                    LocationsRow newRow = new LocationsRow();
                    // XSetID is read with plain GetInt32, while the three other columns use the
                    // nullable reader.
                    newRow.XSetID = reader.GetInt32(xsetIDIndex);
                    newRow.ParentXSETID = reader.GetNullableInt32(parentXSETIDIndex);
                    // The parent and child IDs are read independently, so this code puts no
                    // requirement on either one being present.
                    newRow.ChildXSETID = reader.GetNullableInt32(childXSETIDIndex);
                    newRow.LinkInd = reader.GetNullableInt32(linkIndIndex);

                    locationsTable.Add(newRow);
                }
            }
            // Returns an empty table when no rows match the header.
            return locationsTable;
        }
    }
}
