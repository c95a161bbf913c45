/*
 * Collects the XSETCrimeMoneySecurities records for one XSETHeaderID into an XSetTable of
 * CrimeMoneySecuritiesRow. Load creates the empty table, queries with the header ID as an Int
 * parameter and resolves the column ordinals once. It then fills one new row per record and
 * returns the table through the XSetTableBase type. With no matching records the loop body never
 * runs, and the empty table is returned.
 */
using PxeServices;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CrimeMoneySecuritiesLoader : XSetTableLoaderBase
    {

        public override XSetTableBase Load( SISNetUtilities.CDatabase database, int xsetHeaderID )
        {
            XSetTable<CrimeMoneySecuritiesRow> table = new XSetTable<CrimeMoneySecuritiesRow>();

            SqlCommand cmd = new SqlCommand( 
                "SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, MoneyAndSecuritiesCovTCD, MoneyAmt, SecuritiesOTPAmt, CheckAmt, PayrollAmt, MoneyOvernightAmt, SecuritiesInBankAmt, MaxCashMessenger\r\n                " +
                "FROM XSETCrimeMoneySecurities\r\n                " +
                "WHERE XSETHeaderID = @XSETHeaderID" );

            SqlParameter param1 = cmd.Parameters.Add( "@XSETHeaderID", SqlDbType.Int );
            param1.Value = xsetHeaderID;

            // The using block disposes the reader when the loop ends, or when a getter throws
            // part-way. In that case the partly filled table is dropped along with the exception.
            using( IDataReader reader = database.ExecuteReader( cmd ) )
            {

                int ordXSetID = reader.GetOrdinal( "XSetID" );
                int ordRefXSETID = reader.GetOrdinal( "RefXSETID" );
                int ordLinkInd = reader.GetOrdinal( "LinkInd" );
                int ordPKGRefXSETID = reader.GetOrdinal( "PKGRefXSETID" );
                int ordMoneyAndSecuritiesCovTCD = reader.GetOrdinal( "MoneyAndSecuritiesCovTCD" );
                int ordMoneyAmt = reader.GetOrdinal( "MoneyAmt" );
                int ordSecuritiesOTPAmt = reader.GetOrdinal( "SecuritiesOTPAmt" );
                int ordCheckAmt = reader.GetOrdinal( "CheckAmt" );
                int ordPayrollAmt = reader.GetOrdinal( "PayrollAmt" );
                int ordMoneyOvernightAmt = reader.GetOrdinal( "MoneyOvernightAmt" );
                int ordSecuritiesInBankAmt = reader.GetOrdinal( "SecuritiesInBankAmt" );
                int ordMaxCashMessenger = reader.GetOrdinal( "MaxCashMessenger" );

                while( reader.Read() )
                {
                    CrimeMoneySecuritiesRow row = new CrimeMoneySecuritiesRow();

                    // XSetID is read with the plain GetInt32 getter, unlike every other column
                    // here, so each record is expected to carry a value for it.
                    row.XSetID = reader.GetInt32( ordXSetID );
                    row.RefXSETID = reader.GetNullableInt32( ordRefXSETID );
                    row.LinkInd = reader.GetNullableInt32( ordLinkInd );
                    row.PKGRefXSETID = reader.GetNullableInt32( ordPKGRefXSETID );
                    row.MoneyAndSecuritiesCovTCD = reader.GetDefaultableString( ordMoneyAndSecuritiesCovTCD );
                    // All seven amount columns from MoneyAmt through MaxCashMessenger use the
                    // nullable decimal getter. That includes MaxCashMessenger, whose name has no
                    // Amt suffix.
                    row.MoneyAmt = reader.GetNullableDecimal( ordMoneyAmt );
                    row.SecuritiesOTPAmt = reader.GetNullableDecimal( ordSecuritiesOTPAmt );
                    row.CheckAmt = reader.GetNullableDecimal( ordCheckAmt );
                    row.PayrollAmt = reader.GetNullableDecimal( ordPayrollAmt );
                    row.MoneyOvernightAmt = reader.GetNullableDecimal( ordMoneyOvernightAmt );
                    row.SecuritiesInBankAmt = reader.GetNullableDecimal( ordSecuritiesInBankAmt );
                    row.MaxCashMessenger = reader.GetNullableDecimal( ordMaxCashMessenger );

                    // Rows are appended in the order the reader returns them. The query has no
                    // ORDER BY, so this code does not fix that order.
                    table.Add( row );
                }
            }

            return table;
        }
    }
}
