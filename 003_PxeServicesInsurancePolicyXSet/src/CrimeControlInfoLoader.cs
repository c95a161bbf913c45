/*
 * Loads the XSETCrimeControlInfo rows for one header ID into an XSetTable of CrimeControlInfoRow.
 * No parent column is selected, so each row links only through XSetID and LinkInd. Each row then
 * carries a Type string, five audit codes or indicators and two audit dates.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CrimeControlInfoLoader : XSetTableLoaderBase
  {
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<CrimeControlInfoRow>();
      // The verbatim tail's line break separates InventoryAuditDt from FROM. Without an ORDER BY,
      // table order is whatever the database returns.
      var selectQuery = new SqlCommand("SELECT XSetID, LinkInd, Type, AuditPerformedByCd, AuditFreqCd, InventoryIncludedInd, AuditRenderedToCd, AuditAllLocInd, CashAcctAuditDt, InventoryAuditDt" +
                @"
                FROM XSETCrimeControlInfo
                WHERE XSETHeaderID = @XSETHeaderID");

      // The header ID is bound as a typed Int parameter, not concatenated into the SQL text.
      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        // Ordinals are resolved once; a name absent from the SELECT list fails here, before any
        // row is read.
        int xsetID = dataReader.GetOrdinal("XSetID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int type = dataReader.GetOrdinal("Type");
        int auditPerformedByCd = dataReader.GetOrdinal("AuditPerformedByCd");
        int auditFreqCd = dataReader.GetOrdinal("AuditFreqCd");
        int inventoryIncludedInd = dataReader.GetOrdinal("InventoryIncludedInd");
        int auditRenderedToCd = dataReader.GetOrdinal("AuditRenderedToCd");
        int auditAllLocInd = dataReader.GetOrdinal("AuditAllLocInd");
        int cashAcctAuditDt = dataReader.GetOrdinal("CashAcctAuditDt");
        int inventoryAuditDt = dataReader.GetOrdinal("InventoryAuditDt");

        while (dataReader.Read())
        {
          CrimeControlInfoRow rowData = new CrimeControlInfoRow();
          rowData.XSetID = dataReader.GetInt32(xsetID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          rowData.Type = dataReader.GetDefaultableString(type);
          rowData.AuditPerformedByCd = dataReader.GetDefaultableString(auditPerformedByCd);
          rowData.AuditFreqCd = dataReader.GetDefaultableString(auditFreqCd);
          rowData.InventoryIncludedInd = dataReader.GetDefaultableString(inventoryIncludedInd);
          rowData.AuditRenderedToCd = dataReader.GetDefaultableString(auditRenderedToCd);
          rowData.AuditAllLocInd = dataReader.GetDefaultableString(auditAllLocInd);
          // The two audit dates are the only columns read with the DateTime helper; every other
          // non-key column goes through the string helper.
          rowData.CashAcctAuditDt = dataReader.GetNullableDateTime(cashAcctAuditDt);
          rowData.InventoryAuditDt = dataReader.GetNullableDateTime(inventoryAuditDt);
          
          existingXSetData.Add(rowData);
        }
      }
      // An empty result set still returns an empty table, not null.
      return existingXSetData;
    }
  }
}
