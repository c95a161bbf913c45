/*
 * Reads the XSETDriverRestriction records for one XSETHeaderID into an XSetTable of
 * DriverRestrictionRow, each carrying a ParentXSETID. Load sets up the table, sends the header ID
 * as an Int parameter and resolves the ordinals once. It then copies each record into a new row
 * and returns the table, which is empty but not null when nothing matches.
 */
using PxeServices;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class DriverRestrictionLoader : XSetTableLoaderBase
    {

        public override XSetTableBase Load( SISNetUtilities.CDatabase database, int xsetHeaderID )
        {
            XSetTable<DriverRestrictionRow> table = new XSetTable<DriverRestrictionRow>();

            SqlCommand cmd = new SqlCommand( 
                "SELECT XSetID, ParentXSETID, LinkInd, DrvAlias, LicenseRestriction1, LicenseRestriction2, LicenseRestriction3, DrvAliasType\r\n                " +
                "FROM XSETDriverRestriction\r\n                " +
                "WHERE XSETHeaderID = @XSETHeaderID" );

            SqlParameter param1 = cmd.Parameters.Add( "@XSETHeaderID", SqlDbType.Int );
            param1.Value = xsetHeaderID;

            using( IDataReader reader = database.ExecuteReader( cmd ) )
            {

                // Ordinals are resolved by name once, outside the loop, so each record is read by
                // index. Every name here must appear in the SELECT above, or GetOrdinal throws.
                int ordXSetID = reader.GetOrdinal( "XSetID" );
                int ordParentXSETID = reader.GetOrdinal( "ParentXSETID" );
                int ordLinkInd = reader.GetOrdinal( "LinkInd" );
                int ordDrvAlias = reader.GetOrdinal( "DrvAlias" );
                int ordLicenseRestriction1 = reader.GetOrdinal( "LicenseRestriction1" );
                int ordLicenseRestriction2 = reader.GetOrdinal( "LicenseRestriction2" );
                int ordLicenseRestriction3 = reader.GetOrdinal( "LicenseRestriction3" );
                int ordDrvAliasType = reader.GetOrdinal( "DrvAliasType" );

                while( reader.Read() )
                {
                    DriverRestrictionRow row = new DriverRestrictionRow();

                    row.XSetID = reader.GetInt32( ordXSetID );
                    row.ParentXSETID = reader.GetNullableInt32( ordParentXSETID );
                    row.LinkInd = reader.GetNullableInt32( ordLinkInd );
                    row.DrvAlias = reader.GetDefaultableString( ordDrvAlias );
                    // The three LicenseRestriction columns are separate numbered fields, each read
                    // into its matching property. A fourth would need its own SELECT entry,
                    // ordinal and assignment.
                    row.LicenseRestriction1 = reader.GetDefaultableString( ordLicenseRestriction1 );
                    row.LicenseRestriction2 = reader.GetDefaultableString( ordLicenseRestriction2 );
                    row.LicenseRestriction3 = reader.GetDefaultableString( ordLicenseRestriction3 );
                    row.DrvAliasType = reader.GetDefaultableString( ordDrvAliasType );

                    table.Add( row );
                }
            }

            return table;
        }
    }
}
