/*
 * Reads the XSETDeductible records for one XSETHeaderID into an XSetTable of DeductibleRow. Unlike
 * the loaders that read RefXSETID, this one reads ParentXSETID, along with a Seq value and two
 * type code columns, DeductibleTcd and DeductibleTcd2. The flow is the shared one: a parameterized
 * query, ordinals resolved once, and one new row per record. The table is returned even when it is
 * empty.
 */
using PxeServices;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class DeductibleLoader : XSetTableLoaderBase
    {

        public override XSetTableBase Load( SISNetUtilities.CDatabase database, int xsetHeaderID )
        {
            XSetTable<DeductibleRow> table = new XSetTable<DeductibleRow>();

            // The SELECT fetches Seq but sorts by nothing. The table's row order therefore follows
            // Seq only if the server happens to return records that way.
            SqlCommand cmd = new SqlCommand( 
                "SELECT XSetID, ParentXSETID, LinkInd, DeductibleTcd, DeductibleAppliesToCd, Seq, DeductibleAmt, BasisCd, DeductibleTcd2\r\n                " +
                "FROM XSETDeductible\r\n                " +
                "WHERE XSETHeaderID = @XSETHeaderID" );

            SqlParameter param1 = cmd.Parameters.Add( "@XSETHeaderID", SqlDbType.Int );
            param1.Value = xsetHeaderID;

            using( IDataReader reader = database.ExecuteReader( cmd ) )
            {

                int ordXSetID = reader.GetOrdinal( "XSetID" );
                int ordParentXSETID = reader.GetOrdinal( "ParentXSETID" );
                int ordLinkInd = reader.GetOrdinal( "LinkInd" );
                int ordDeductibleTcd = reader.GetOrdinal( "DeductibleTcd" );
                int ordDeductibleAppliesToCd = reader.GetOrdinal( "DeductibleAppliesToCd" );
                int ordSeq = reader.GetOrdinal( "Seq" );
                int ordDeductibleAmt = reader.GetOrdinal( "DeductibleAmt" );
                int ordBasisCd = reader.GetOrdinal( "BasisCd" );
                int ordDeductibleTcd2 = reader.GetOrdinal( "DeductibleTcd2" );

                while( reader.Read() )
                {
                    DeductibleRow row = new DeductibleRow();

                    row.XSetID = reader.GetInt32( ordXSetID );
                    row.ParentXSETID = reader.GetNullableInt32( ordParentXSETID );
                    row.LinkInd = reader.GetNullableInt32( ordLinkInd );
                    row.DeductibleTcd = reader.GetDefaultableString( ordDeductibleTcd );
                    row.DeductibleAppliesToCd = reader.GetDefaultableString( ordDeductibleAppliesToCd );
                    // Seq is read through the Int16 nullable helper, unlike the Int32 link
                    // columns, so its getter has to change along with the column type.
                    row.Seq = reader.GetNullableInt16( ordSeq );
                    row.DeductibleAmt = reader.GetNullableDecimal( ordDeductibleAmt );
                    row.BasisCd = reader.GetDefaultableString( ordBasisCd );
                    row.DeductibleTcd2 = reader.GetDefaultableString( ordDeductibleTcd2 );

                    table.Add( row );
                }
            }

            return table;
        }
    }
}
