/*
 * Reads every XSETCrimeInfo record belonging to one XSETHeaderID and returns them as an XSetTable
 * of CrimeInfoRow, through the XSetTableBase return type of the overridden Load. Load creates an
 * empty table, runs a parameterized SELECT through the CDatabase object's ExecuteReader, resolves
 * each column's ordinal once, then copies each record into a new CrimeInfoRow and appends it. The
 * table exists before the query runs, so a header with no records yields an empty table rather
 * than null. A failing query or getter lets its exception escape, and no table is returned.
 */
using PxeServices;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CrimeInfoLoader : XSetTableLoaderBase
    {

        public override XSetTableBase Load( SISNetUtilities.CDatabase database, int xsetHeaderID )
        {
            XSetTable<CrimeInfoRow> table = new XSetTable<CrimeInfoRow>();

            // Each name in this SELECT has one GetOrdinal call and one assignment below. A name
            // that is looked up but missing from the list makes GetOrdinal throw before any row is
            // read. There is no ORDER BY, so rows reach the table in whatever order the server
            // returns them.
            SqlCommand cmd = new SqlCommand( 
                "SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, BusinessHrStartTime, BusinessHrCloseTime, AvgNumEmp, CheckStampedInd, DepositFreqCD, NightDepositInd, AnnGrsRcptAmt, PropertyDesc, MaxPropertyValAmt, DoorLockCd\r\n                " +
                "FROM XSETCrimeInfo\r\n                " +
                "WHERE XSETHeaderID = @XSETHeaderID" );

            // The header ID is bound as an Int parameter rather than spliced into the SQL text.
            SqlParameter param1 = cmd.Parameters.Add( "@XSETHeaderID", SqlDbType.Int );
            param1.Value = xsetHeaderID;

            using( IDataReader reader = database.ExecuteReader( cmd ) )
            {

                int ordXSetID = reader.GetOrdinal( "XSetID" );
                int ordRefXSETID = reader.GetOrdinal( "RefXSETID" );
                int ordLinkInd = reader.GetOrdinal( "LinkInd" );
                int ordPKGRefXSETID = reader.GetOrdinal( "PKGRefXSETID" );
                int ordBusinessHrStartTime = reader.GetOrdinal( "BusinessHrStartTime" );
                int ordBusinessHrCloseTime = reader.GetOrdinal( "BusinessHrCloseTime" );
                int ordAvgNumEmp = reader.GetOrdinal( "AvgNumEmp" );
                int ordCheckStampedInd = reader.GetOrdinal( "CheckStampedInd" );
                int ordDepositFreqCD = reader.GetOrdinal( "DepositFreqCD" );
                int ordNightDepositInd = reader.GetOrdinal( "NightDepositInd" );
                int ordAnnGrsRcptAmt = reader.GetOrdinal( "AnnGrsRcptAmt" );
                int ordPropertyDesc = reader.GetOrdinal( "PropertyDesc" );
                int ordMaxPropertyValAmt = reader.GetOrdinal( "MaxPropertyValAmt" );
                int ordDoorLockCd = reader.GetOrdinal( "DoorLockCd" );

                while( reader.Read() )
                {
                    CrimeInfoRow row = new CrimeInfoRow();

                    // XSetID is the only column read with a non-nullable getter. Every other
                    // column goes through a Nullable or Defaultable helper chosen by its type.
                    row.XSetID = reader.GetInt32( ordXSetID );
                    row.RefXSETID = reader.GetNullableInt32( ordRefXSETID );
                    row.LinkInd = reader.GetNullableInt32( ordLinkInd );
                    row.PKGRefXSETID = reader.GetNullableInt32( ordPKGRefXSETID );
                    row.BusinessHrStartTime = reader.GetNullableDateTime( ordBusinessHrStartTime );
                    row.BusinessHrCloseTime = reader.GetNullableDateTime( ordBusinessHrCloseTime );
                    row.AvgNumEmp = reader.GetNullableInt16( ordAvgNumEmp );
                    row.CheckStampedInd = reader.GetDefaultableString( ordCheckStampedInd );
                    row.DepositFreqCD = reader.GetDefaultableString( ordDepositFreqCD );
                    row.NightDepositInd = reader.GetDefaultableString( ordNightDepositInd );
                    row.AnnGrsRcptAmt = reader.GetNullableDecimal( ordAnnGrsRcptAmt );
                    row.PropertyDesc = reader.GetDefaultableString( ordPropertyDesc );
                    row.MaxPropertyValAmt = reader.GetNullableDecimal( ordMaxPropertyValAmt );
                    row.DoorLockCd = reader.GetDefaultableString( ordDoorLockCd );

                    table.Add( row );
                }
            }

            return table;
        }
    }
}
