/*
 * Loads the XSETCreditScore rows for one header ID into an XSetTable of CreditScoreRow, running a
 * parameterized SELECT of thirteen columns and copying each record into a new row. Apart from
 * XSetID, ParentXSETID, LinkInd and the CdtScoreDt date, every column is read with the string
 * helper. Score, tier and reason values therefore reach the row as text, with no parsing.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CreditScoreLoader : XSetTableLoaderBase
  {
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<CreditScoreRow>();
      // The verbatim tail's leading line break separates CdtScoreCompany from FROM. With no ORDER
      // BY, rows keep the database's order.
      var selectQuery = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, CdtScoreRefNo, CdtScore, CdtScoreDt, CdtScorePolicyTcd, ReasonCd, ReasonDesc, CompanyCdtTier, CompanyCdtTierDesc, CdtScorePerson, CdtScoreCompany" +
                @"
                FROM XSETCreditScore
                WHERE XSETHeaderID = @XSETHeaderID");

      // The header ID travels as a typed Int parameter rather than as part of the SQL text.
      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        // Ordinals are resolved once before the loop; a name missing from the SELECT list fails
        // here, before any row is read.
        int xsetID = dataReader.GetOrdinal("XSetID");
        int parentXSETID = dataReader.GetOrdinal("ParentXSETID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int cdtScoreRefNo = dataReader.GetOrdinal("CdtScoreRefNo");
        int cdtScore = dataReader.GetOrdinal("CdtScore");
        int cdtScoreDt = dataReader.GetOrdinal("CdtScoreDt");
        int cdtScorePolicyTcd = dataReader.GetOrdinal("CdtScorePolicyTcd");
        int reasonCd = dataReader.GetOrdinal("ReasonCd");
        int reasonDesc = dataReader.GetOrdinal("ReasonDesc");
        int companyCdtTier = dataReader.GetOrdinal("CompanyCdtTier");
        int companyCdtTierDesc = dataReader.GetOrdinal("CompanyCdtTierDesc");
        int cdtScorePerson = dataReader.GetOrdinal("CdtScorePerson");
        int cdtScoreCompany = dataReader.GetOrdinal("CdtScoreCompany");

        while (dataReader.Read())
        {
          CreditScoreRow rowData = new CreditScoreRow();
          rowData.XSetID = dataReader.GetInt32(xsetID);
          rowData.ParentXSETID = dataReader.GetNullableInt32(parentXSETID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          rowData.CdtScoreRefNo = dataReader.GetDefaultableString(cdtScoreRefNo);
          // CdtScore goes through the string helper, not an integer one, so any numeric use of the
          // score needs a conversion after loading.
          rowData.CdtScore = dataReader.GetDefaultableString(cdtScore);
          rowData.CdtScoreDt = dataReader.GetNullableDateTime(cdtScoreDt);
          rowData.CdtScorePolicyTcd = dataReader.GetDefaultableString(cdtScorePolicyTcd);
          rowData.ReasonCd = dataReader.GetDefaultableString(reasonCd);
          rowData.ReasonDesc = dataReader.GetDefaultableString(reasonDesc);
          rowData.CompanyCdtTier = dataReader.GetDefaultableString(companyCdtTier);
          rowData.CompanyCdtTierDesc = dataReader.GetDefaultableString(companyCdtTierDesc);
          rowData.CdtScorePerson = dataReader.GetDefaultableString(cdtScorePerson);
          rowData.CdtScoreCompany = dataReader.GetDefaultableString(cdtScoreCompany);
          
          existingXSetData.Add(rowData);
        }
      }
      // No matching rows produces an empty table, not null.
      return existingXSetData;
    }
  }
}
