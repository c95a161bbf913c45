/*
 * Loads the XSETDriverVehicle records for one XSETHeaderID into an XSetTable of DriverVehicleRow.
 * Each row holds a ParentXSETID, a DrvRefXSETID, a VehRefXSETID and a UsePct value.
 */
using PxeServices;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class DriverVehicleLoader : XSetTableLoaderBase
    {

        public override XSetTableBase Load( SISNetUtilities.CDatabase database, int xsetHeaderID )
        {
            XSetTable<DriverVehicleRow> table = new XSetTable<DriverVehicleRow>();

            SqlCommand cmd = new SqlCommand( 
                "SELECT XSetID, ParentXSETID, LinkInd, DrvRefXSETID, VehRefXSETID, UsePct\r\n                " +
                "FROM XSETDriverVehicle\r\n                " +
                "WHERE XSETHeaderID = @XSETHeaderID" );

            SqlParameter param1 = cmd.Parameters.Add( "@XSETHeaderID", SqlDbType.Int );
            param1.Value = xsetHeaderID;

            using( IDataReader reader = database.ExecuteReader( cmd ) )
            {

                // Column ordinals are fetched once, outside the loop, so each record is read by
                // index rather than by name.
                int ordXSetID = reader.GetOrdinal( "XSetID" );
                int ordParentXSETID = reader.GetOrdinal( "ParentXSETID" );
                int ordLinkInd = reader.GetOrdinal( "LinkInd" );
                int ordDrvRefXSETID = reader.GetOrdinal( "DrvRefXSETID" );
                int ordVehRefXSETID = reader.GetOrdinal( "VehRefXSETID" );
                int ordUsePct = reader.GetOrdinal( "UsePct" );

                while( reader.Read() )
                {
                    DriverVehicleRow row = new DriverVehicleRow();

                    row.XSetID = reader.GetInt32( ordXSetID );
                    row.ParentXSETID = reader.GetNullableInt32( ordParentXSETID );
                    row.LinkInd = reader.GetNullableInt32( ordLinkInd );
                    // Both reference columns use the nullable Int32 helper, and UsePct uses the
                    // nullable decimal helper. This loader does not check that a referenced row
                    // exists or that UsePct values add up to anything.
                    row.DrvRefXSETID = reader.GetNullableInt32( ordDrvRefXSETID );
                    row.VehRefXSETID = reader.GetNullableInt32( ordVehRefXSETID );
                    row.UsePct = reader.GetNullableDecimal( ordUsePct );

                    table.Add( row );
                }
            }

            return table;
        }
    }
}
