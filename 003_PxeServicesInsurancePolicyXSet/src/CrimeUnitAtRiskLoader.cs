/*
 * Loads all XSETCrimeUnitAtRisk records for one XSETHeaderID into an XSetTable of
 * CrimeUnitAtRiskRow, one row object per record. It uses a parameterized SELECT and ordinals
 * resolved once before the read loop.
 */
using PxeServices;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CrimeUnitAtRiskLoader : XSetTableLoaderBase
    {

        public override XSetTableBase Load( SISNetUtilities.CDatabase database, int xsetHeaderID )
        {
            XSetTable<CrimeUnitAtRiskRow> table = new XSetTable<CrimeUnitAtRiskRow>();

            SqlCommand cmd = new SqlCommand( 
                "SELECT XSetID, RefXSETID, LinkInd, FixedId, PlanCd, CrimeClsCd\r\n                " +
                "FROM XSETCrimeUnitAtRisk\r\n                " +
                "WHERE XSETHeaderID = @XSETHeaderID" );

            SqlParameter param1 = cmd.Parameters.Add( "@XSETHeaderID", SqlDbType.Int );
            param1.Value = xsetHeaderID;

            using( IDataReader reader = database.ExecuteReader( cmd ) )
            {

                int ordXSetID = reader.GetOrdinal( "XSetID" );
                int ordRefXSETID = reader.GetOrdinal( "RefXSETID" );
                int ordLinkInd = reader.GetOrdinal( "LinkInd" );
                int ordFixedId = reader.GetOrdinal( "FixedId" );
                int ordPlanCd = reader.GetOrdinal( "PlanCd" );
                int ordCrimeClsCd = reader.GetOrdinal( "CrimeClsCd" );

                while( reader.Read() )
                {
                    CrimeUnitAtRiskRow row = new CrimeUnitAtRiskRow();

                    // Only XSetID uses a non-nullable getter, and the two link columns use the
                    // nullable Int32 helper. FixedId, PlanCd and CrimeClsCd all go through the
                    // string helper, so FixedId is held as text, not a number.
                    row.XSetID = reader.GetInt32( ordXSetID );
                    row.RefXSETID = reader.GetNullableInt32( ordRefXSETID );
                    row.LinkInd = reader.GetNullableInt32( ordLinkInd );
                    row.FixedId = reader.GetDefaultableString( ordFixedId );
                    row.PlanCd = reader.GetDefaultableString( ordPlanCd );
                    row.CrimeClsCd = reader.GetDefaultableString( ordCrimeClsCd );

                    table.Add( row );
                }
            }

            // An empty result still returns the table created at the start, never null.
            return table;
        }
    }
}
