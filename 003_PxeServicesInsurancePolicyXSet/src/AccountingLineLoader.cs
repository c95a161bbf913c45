/*
 * Loads the accounting lines stored under one XSET header into an XSetTable<AccountingLineRow>. It
 * runs a parameterized SELECT on XSETHeaderID, resolves the column ordinals once, and maps each
 * row into an AccountingLineRow. Like the other XSetTableLoaderBase subclasses, it is created by
 * type name in PolicyLoader.LoadXSetData.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
  public class AccountingLineLoader : XSetTableLoaderBase
  {
    public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
    {
      var table = new XSetTable<AccountingLineRow>();

      const string CMD =
        @"SELECT XSetID, RefXSETID, LinkInd, TransactionTcd, GrossAmt, CommistionRate, CommissionAmt, NetAmt, AccountingDt
                FROM XSETAccountingLine
                WHERE XSETHeaderID = @XSETHeaderID";

      var cmd = new SqlCommand(CMD);
      var p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      p.Value = xsetHeaderID;

      using (var reader = database.ExecuteReader(cmd))
      {
        var iXSetID = reader.GetOrdinal("XSetID");
        var iRefXSETID = reader.GetOrdinal("RefXSETID");
        var iLinkInd = reader.GetOrdinal("LinkInd");
        var iTransactionTcd = reader.GetOrdinal("TransactionTcd");
        var iGrossAmt = reader.GetOrdinal("GrossAmt");
        var iCommistionRate = reader.GetOrdinal("CommistionRate");
        var iCommissionAmt = reader.GetOrdinal("CommissionAmt");
        var iNetAmt = reader.GetOrdinal("NetAmt");
        var iAccountingDt = reader.GetOrdinal("AccountingDt");

        while (reader.Read())
        {
          var row = new AccountingLineRow();
          // XSetID is read with plain GetInt32 and must not be NULL. The reference id and all
          // amounts are nullable, so a line with missing amounts still loads.
          row.XSetID = reader.GetInt32(iXSetID);
          row.RefXSETID = reader.GetNullableInt32(iRefXSETID);
          row.LinkInd = reader.GetNullableInt32(iLinkInd);
          row.TransactionTcd = reader.GetDefaultableString(iTransactionTcd);
          row.GrossAmt = reader.GetNullableDecimal(iGrossAmt);
          row.CommistionRate = reader.GetNullableDecimal(iCommistionRate);
          row.CommissionAmt = reader.GetNullableDecimal(iCommissionAmt);
          row.NetAmt = reader.GetNullableDecimal(iNetAmt);
          row.AccountingDt = reader.GetNullableDateTime(iAccountingDt);

          table.Add(row);
        }
      }

      // An empty table is returned when the header has no accounting lines.
      return table;
    }
  }
}
