/*
 * Loads the XSETCrimeMessenger records for one XSETHeaderID into an XSetTable of
 * CrimeMessengerRow. It follows the same steps as the other XSet loaders: a parameterized SELECT,
 * ordinals resolved once, and one new row object per record, appended in reader order.
 */
using PxeServices;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CrimeMessengerLoader : XSetTableLoaderBase
    {

        public override XSetTableBase Load( SISNetUtilities.CDatabase database, int xsetHeaderID )
        {
            XSetTable<CrimeMessengerRow> table = new XSetTable<CrimeMessengerRow>();

            SqlCommand cmd = new SqlCommand( 
                "SELECT XSetID, LinkInd, NumMessenger, NumGuardsPerMessenger, PrivateConveyanceInd, SafetySatchelInd\r\n                " +
                "FROM XSETCrimeMessenger\r\n                " +
                "WHERE XSETHeaderID = @XSETHeaderID" );

            SqlParameter param1 = cmd.Parameters.Add( "@XSETHeaderID", SqlDbType.Int );
            param1.Value = xsetHeaderID;

            using( IDataReader reader = database.ExecuteReader( cmd ) )
            {

                // Ordinals are looked up once before the loop, so each record is read by index. A
                // column name absent from the SELECT makes GetOrdinal throw here.
                int ordXSetID = reader.GetOrdinal( "XSetID" );
                int ordLinkInd = reader.GetOrdinal( "LinkInd" );
                int ordNumMessenger = reader.GetOrdinal( "NumMessenger" );
                int ordNumGuardsPerMessenger = reader.GetOrdinal( "NumGuardsPerMessenger" );
                int ordPrivateConveyanceInd = reader.GetOrdinal( "PrivateConveyanceInd" );
                int ordSafetySatchelInd = reader.GetOrdinal( "SafetySatchelInd" );

                while( reader.Read() )
                {
                    CrimeMessengerRow row = new CrimeMessengerRow();

                    row.XSetID = reader.GetInt32( ordXSetID );
                    row.LinkInd = reader.GetNullableInt32( ordLinkInd );
                    // The two count columns use the Int32 helper, while the two Ind columns use
                    // the string helper. Changing a column's SQL type therefore means changing the
                    // getter used here.
                    row.NumMessenger = reader.GetNullableInt32( ordNumMessenger );
                    row.NumGuardsPerMessenger = reader.GetNullableInt32( ordNumGuardsPerMessenger );
                    row.PrivateConveyanceInd = reader.GetDefaultableString( ordPrivateConveyanceInd );
                    row.SafetySatchelInd = reader.GetDefaultableString( ordSafetySatchelInd );

                    table.Add( row );
                }
            }

            return table;
        }
    }
}
