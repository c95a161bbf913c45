/*
 * Loads the XSETDriverInfo records for one XSETHeaderID into an XSetTable of DriverInfoRow. A
 * parameterized SELECT runs through the CDatabase object's ExecuteReader, and each column's
 * ordinal is found once. Every record then becomes a new DriverInfoRow, appended in reader order,
 * and the table is returned through the XSetTableBase type.
 */
using PxeServices;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class DriverInfoLoader : XSetTableLoaderBase
    {

        public override XSetTableBase Load( SISNetUtilities.CDatabase database, int xsetHeaderID )
        {
            XSetTable<DriverInfoRow> table = new XSetTable<DriverInfoRow>();

            SqlCommand cmd = new SqlCommand( 
                "SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, AgencyDrvNo, CompanyDrvNo, FixedId, IntlDrvLic, VehPrincipalDrv, HiredDt, Experience\r\n                " +
                "FROM XSETDriverInfo\r\n                " +
                "WHERE XSETHeaderID = @XSETHeaderID" );

            SqlParameter param1 = cmd.Parameters.Add( "@XSETHeaderID", SqlDbType.Int );
            param1.Value = xsetHeaderID;

            // The using block disposes the reader whether the loop finishes or a getter throws. If
            // a getter throws, the exception leaves Load without returning the table.
            using( IDataReader reader = database.ExecuteReader( cmd ) )
            {

                int ordXSetID = reader.GetOrdinal( "XSetID" );
                int ordRefXSETID = reader.GetOrdinal( "RefXSETID" );
                int ordLinkInd = reader.GetOrdinal( "LinkInd" );
                int ordPKGRefXSETID = reader.GetOrdinal( "PKGRefXSETID" );
                int ordAgencyDrvNo = reader.GetOrdinal( "AgencyDrvNo" );
                int ordCompanyDrvNo = reader.GetOrdinal( "CompanyDrvNo" );
                int ordFixedId = reader.GetOrdinal( "FixedId" );
                int ordIntlDrvLic = reader.GetOrdinal( "IntlDrvLic" );
                int ordVehPrincipalDrv = reader.GetOrdinal( "VehPrincipalDrv" );
                int ordHiredDt = reader.GetOrdinal( "HiredDt" );
                int ordExperience = reader.GetOrdinal( "Experience" );

                while( reader.Read() )
                {
                    DriverInfoRow row = new DriverInfoRow();

                    row.XSetID = reader.GetInt32( ordXSetID );
                    row.RefXSETID = reader.GetNullableInt32( ordRefXSETID );
                    row.LinkInd = reader.GetNullableInt32( ordLinkInd );
                    row.PKGRefXSETID = reader.GetNullableInt32( ordPKGRefXSETID );
                    // AgencyDrvNo, CompanyDrvNo and VehPrincipalDrv are read as nullable integers.
                    // FixedId, IntlDrvLic and Experience are read as strings, so Experience is
                    // text here, not a count.
                    row.AgencyDrvNo = reader.GetNullableInt32( ordAgencyDrvNo );
                    row.CompanyDrvNo = reader.GetNullableInt32( ordCompanyDrvNo );
                    row.FixedId = reader.GetDefaultableString( ordFixedId );
                    row.IntlDrvLic = reader.GetDefaultableString( ordIntlDrvLic );
                    row.VehPrincipalDrv = reader.GetNullableInt32( ordVehPrincipalDrv );
                    // HiredDt is the only date column in this table and uses the nullable DateTime
                    // helper.
                    row.HiredDt = reader.GetNullableDateTime( ordHiredDt );
                    row.Experience = reader.GetDefaultableString( ordExperience );

                    table.Add( row );
                }
            }

            return table;
        }
    }
}
