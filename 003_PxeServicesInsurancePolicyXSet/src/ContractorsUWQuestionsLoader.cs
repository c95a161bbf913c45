/*
 * Loads the XSETContractorsUWQuestions rows for one header ID into an XSetTable of
 * ContractorsUWQuestionsRow, returned as XSetTableBase. It sends a parameterized SELECT, resolves
 * each ordinal once, then creates one row object per record and appends it.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  public class ContractorsUWQuestionsLoader : XSetTableLoaderBase
  {
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<ContractorsUWQuestionsRow>();
      // The verbatim tail starts with a line break, which separates PaidToSubcontractorsAmt from
      // FROM. Without an ORDER BY, rows keep the order the database returns.
      var selectQuery = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, NumEmpFullTime, NumEmpPartTime, SubcontractedWorkPct, WorkContractedShortDesc, PaidToSubcontractorsAmt" +
                @"
                FROM XSETContractorsUWQuestions
                WHERE XSETHeaderID = @XSETHeaderID");

      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        // Ordinals are taken once before reading; a name missing from the SELECT list fails here,
        // before any row is read.
        int xsetID = dataReader.GetOrdinal("XSetID");
        int parentXSETID = dataReader.GetOrdinal("ParentXSETID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int numEmpFullTime = dataReader.GetOrdinal("NumEmpFullTime");
        int numEmpPartTime = dataReader.GetOrdinal("NumEmpPartTime");
        int subcontractedWorkPct = dataReader.GetOrdinal("SubcontractedWorkPct");
        int workContractedShortDesc = dataReader.GetOrdinal("WorkContractedShortDesc");
        int paidToSubcontractorsAmt = dataReader.GetOrdinal("PaidToSubcontractorsAmt");

        while (dataReader.Read())
        {
          ContractorsUWQuestionsRow rowData = new ContractorsUWQuestionsRow();
          rowData.XSetID = dataReader.GetInt32(xsetID);
          rowData.ParentXSETID = dataReader.GetNullableInt32(parentXSETID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          // The two employee counts use the Int32 helper, the percentage and the amount use the
          // decimal helper, and WorkContractedShortDesc is the only string.
          rowData.NumEmpFullTime = dataReader.GetNullableInt32(numEmpFullTime);
          rowData.NumEmpPartTime = dataReader.GetNullableInt32(numEmpPartTime);
          rowData.SubcontractedWorkPct = dataReader.GetNullableDecimal(subcontractedWorkPct);
          rowData.WorkContractedShortDesc = dataReader.GetDefaultableString(workContractedShortDesc);
          rowData.PaidToSubcontractorsAmt = dataReader.GetNullableDecimal(paidToSubcontractorsAmt);
          
          existingXSetData.Add(rowData);
        }
      }
      // A header with no matching rows still yields an empty table, never null.
      return existingXSetData;
    }
  }
}
