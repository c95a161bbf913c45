/*
 * Loads the XSETCreditScoreReason rows for one header ID into an XSetTable of
 * CreditScoreReasonRow, with a reason code and description per record. Unlike the sibling loaders,
 * it reads ParentXSETID with an explicit IsDBNull check and GetInt32 instead of the nullable
 * helper.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CreditScoreReasonLoader : XSetTableLoaderBase
  {
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<CreditScoreReasonRow>();
      // The line break opening the verbatim tail separates ReasonDesc from FROM. There is no ORDER
      // BY on the query.
      var selectQuery = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, ReasonCd, ReasonDesc" +
                @"
                FROM XSETCreditScoreReason
                WHERE XSETHeaderID = @XSETHeaderID");

      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        // Each ordinal is looked up once, before reading begins.
        int xsetID = dataReader.GetOrdinal("XSetID");
        int parentXSETID = dataReader.GetOrdinal("ParentXSETID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int reasonCd = dataReader.GetOrdinal("ReasonCd");
        int reasonDesc = dataReader.GetOrdinal("ReasonDesc");

        while (dataReader.Read())
        {
          CreditScoreReasonRow rowData = new CreditScoreReasonRow();
          // XSetID is read as plain Int32, so a NULL there throws; as in the other loaders the
          // parent may be null, which leaves ParentXSETID at its default.
          rowData.XSetID = dataReader.GetInt32(xsetID);
          if (!dataReader.IsDBNull(parentXSETID))
            rowData.ParentXSETID = dataReader.GetInt32(parentXSETID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          rowData.ReasonCd = dataReader.GetDefaultableString(reasonCd);
          rowData.ReasonDesc = dataReader.GetDefaultableString(reasonDesc);
          
          existingXSetData.Add(rowData);
        }
      }
      // A header without reasons returns an empty table, not null.
      return existingXSetData;
    }
  }
}
