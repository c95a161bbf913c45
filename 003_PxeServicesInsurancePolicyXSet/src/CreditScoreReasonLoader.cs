using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  /// <summary>
  /// Loads credit score reason rows for one header.
  /// </summary>
  public class CreditScoreReasonLoader : XSetTableLoaderBase
  {
    /// <summary>
    /// Returns an empty table when no reasons exist.
    /// </summary>
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<CreditScoreReasonRow>();
      var selectQuery = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, ReasonCd, ReasonDesc" +
                @"
                FROM XSETCreditScoreReason
                WHERE XSETHeaderID = @XSETHeaderID");

      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      // The reader is disposed on every exit path.
      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        int xsetID = dataReader.GetOrdinal("XSetID");
        int parentXSETID = dataReader.GetOrdinal("ParentXSETID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int reasonCd = dataReader.GetOrdinal("ReasonCd");
        int reasonDesc = dataReader.GetOrdinal("ReasonDesc");

        while (dataReader.Read())
        {
          CreditScoreReasonRow rowData = new CreditScoreReasonRow();
          // Both XSetID and ParentXSETID are read as plain Int32 here, so a NULL in either throws;
          // the other loaders let the parent be null.
          rowData.XSetID = dataReader.GetInt32(xsetID);
          rowData.ParentXSETID = dataReader.GetInt32(parentXSETID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          rowData.ReasonCd = dataReader.GetDefaultableString(reasonCd);
          rowData.ReasonDesc = dataReader.GetDefaultableString(reasonDesc);
          
          existingXSetData.Add(rowData);
        }
      }
      return existingXSetData;
    }
  }
}
