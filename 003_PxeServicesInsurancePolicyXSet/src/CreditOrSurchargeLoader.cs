/*
 * Loads the XSETCreditOrSurcharge rows for one header ID into an XSetTable of
 * CreditOrSurchargeRow. Each row gets ParentXSETID and a PKGRefXSETID reference, a credit or
 * surcharge code, date and amount, and two further codes.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CreditOrSurchargeLoader : XSetTableLoaderBase
  {
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<CreditOrSurchargeRow>();
      // PKGRefXSETID is spelled the same in this list, in GetOrdinal and on the row property. The
      // verbatim tail's line break separates ValueFormatCd from FROM.
      var selectQuery = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, PKGRefXSETID, CdtSurchargeCd, CdtSurchargeDt, CdtSurchargeAmt, SndCd, ValueFormatCd" +
                @"
                FROM XSETCreditOrSurcharge
                WHERE XSETHeaderID = @XSETHeaderID");

      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        // Every ordinal is resolved once, so the loop reads each record by index.
        int xsetID = dataReader.GetOrdinal("XSetID");
        int parentXSETID = dataReader.GetOrdinal("ParentXSETID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int pKGRefXSETID = dataReader.GetOrdinal("PKGRefXSETID");
        int cdtSurchargeCd = dataReader.GetOrdinal("CdtSurchargeCd");
        int cdtSurchargeDt = dataReader.GetOrdinal("CdtSurchargeDt");
        int cdtSurchargeAmt = dataReader.GetOrdinal("CdtSurchargeAmt");
        int sndCd = dataReader.GetOrdinal("SndCd");
        int valueFormatCd = dataReader.GetOrdinal("ValueFormatCd");

        while (dataReader.Read())
        {
          CreditOrSurchargeRow rowData = new CreditOrSurchargeRow();
          rowData.XSetID = dataReader.GetInt32(xsetID);
          rowData.ParentXSETID = dataReader.GetNullableInt32(parentXSETID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          rowData.PKGRefXSETID = dataReader.GetNullableInt32(pKGRefXSETID);
          rowData.CdtSurchargeCd = dataReader.GetDefaultableString(cdtSurchargeCd);
          rowData.CdtSurchargeDt = dataReader.GetNullableDateTime(cdtSurchargeDt);
          // CdtSurchargeAmt is the only decimal column, and ValueFormatCd is copied as a plain
          // string beside it; the loader does not interpret the amount in any way.
          rowData.CdtSurchargeAmt = dataReader.GetNullableDecimal(cdtSurchargeAmt);
          rowData.SndCd = dataReader.GetDefaultableString(sndCd);
          rowData.ValueFormatCd = dataReader.GetDefaultableString(valueFormatCd);
          
          existingXSetData.Add(rowData);
        }
      }
      // An empty result returns an empty table, not null.
      return existingXSetData;
    }
  }
}
