/*
 * Loads every XSETCoverage row for one header ID into an XSetTable of CoverageRow, returned as
 * XSetTableBase. Load sends a parameterized SELECT of twenty-eight columns through the CDatabase
 * wrapper and resolves every ordinal once. It then copies each record into a new CoverageRow and
 * appends it to the table. Besides ParentXSETID, each row carries two more integer reference
 * columns, VRefXSETID and PkgRefXSETID, which are read with the same nullable helper.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CoverageLoader : XSetTableLoaderBase
  {
    /// <summary>
    /// When nothing matches, the loop never runs and the caller gets an empty table rather than
    /// null.
    /// </summary>
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<CoverageRow>();
      // The names in this column list and the strings passed to GetOrdinal below must stay in
      // step, character for character. The leading line break of the verbatim tail separates
      // TypeOfCovCd from FROM. A ProcessingOrder column is read, but there is no ORDER BY on it or
      // on anything else, so table order is whatever the database returns.
      var selectQuery = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, VRefXSETID, PkgRefXSETID, IterationNo, CovCd, CovDesc, CurTermAmt, CurTermPremAmt, NetChangeAmt, Rate, CoInsPct, DeductibleDiscPct, ProcessingOrder, EffDt, ExpDt, DiscSurchargePrem, TerritoryCd, NumOf1, NumOf2, NumOf3, YesNoInd, RatingBasisCd, FrmNo, FrmEditionDt, StatuatoryLimitsInd, TypeOfCovCd" +
                @"
                FROM XSETCoverage
                WHERE XSETHeaderID = @XSETHeaderID");

      // The header ID is bound as a typed Int parameter instead of being written into the SQL
      // text.
      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      // The using block closes the reader even if a conversion throws partway through the loop.
      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        // Each ordinal is looked up once, before any row is read, so the loop indexes by position.
        int xsetID = dataReader.GetOrdinal("XSetID");
        int parentXSETID = dataReader.GetOrdinal("ParentXSETID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int vRefXSETID = dataReader.GetOrdinal("VRefXSETID");
        int pkgRefXSETID = dataReader.GetOrdinal("PkgRefXSETID");
        int iterationNo = dataReader.GetOrdinal("IterationNo");
        int covCd = dataReader.GetOrdinal("CovCd");
        int covDesc = dataReader.GetOrdinal("CovDesc");
        int curTermAmt = dataReader.GetOrdinal("CurTermAmt");
        int curTermPremAmt = dataReader.GetOrdinal("CurTermPremAmt");
        int netChangeAmt = dataReader.GetOrdinal("NetChangeAmt");
        int rate = dataReader.GetOrdinal("Rate");
        int coInsPct = dataReader.GetOrdinal("CoInsPct");
        int deductibleDiscPct = dataReader.GetOrdinal("DeductibleDiscPct");
        int processingOrder = dataReader.GetOrdinal("ProcessingOrder");
        int effDt = dataReader.GetOrdinal("EffDt");
        int expDt = dataReader.GetOrdinal("ExpDt");
        int discSurchargePrem = dataReader.GetOrdinal("DiscSurchargePrem");
        int territoryCd = dataReader.GetOrdinal("TerritoryCd");
        int numOf1 = dataReader.GetOrdinal("NumOf1");
        int numOf2 = dataReader.GetOrdinal("NumOf2");
        int numOf3 = dataReader.GetOrdinal("NumOf3");
        int yesNoInd = dataReader.GetOrdinal("YesNoInd");
        int ratingBasisCd = dataReader.GetOrdinal("RatingBasisCd");
        int frmNo = dataReader.GetOrdinal("FrmNo");
        int frmEditionDt = dataReader.GetOrdinal("FrmEditionDt");
        int StatuatoryLimitsInd = dataReader.GetOrdinal("StatuatoryLimitsInd");
        int TypeOfCovCd = dataReader.GetOrdinal("TypeOfCovCd");

        while (dataReader.Read())
        {
          CoverageRow rowData = new CoverageRow();
          rowData.XSetID = dataReader.GetInt32(xsetID);
          rowData.ParentXSETID = dataReader.GetNullableInt32(parentXSETID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          rowData.VRefXSETID = dataReader.GetNullableInt32(vRefXSETID);
          rowData.PkgRefXSETID = dataReader.GetNullableInt32(pkgRefXSETID);
          rowData.IterationNo = dataReader.GetNullableInt32(iterationNo);
          rowData.CovCd = dataReader.GetDefaultableString(covCd);
          rowData.CovDesc = dataReader.GetDefaultableString(covDesc);
          // CurTermAmt through DeductibleDiscPct, plus DiscSurchargePrem, use the decimal helper.
          // IterationNo, ProcessingOrder and NumOf1 to NumOf3 use the Int32 helper.
          rowData.CurTermAmt = dataReader.GetNullableDecimal(curTermAmt);
          rowData.CurTermPremAmt = dataReader.GetNullableDecimal(curTermPremAmt);
          rowData.NetChangeAmt = dataReader.GetNullableDecimal(netChangeAmt);
          rowData.Rate = dataReader.GetNullableDecimal(rate);
          rowData.CoInsPct = dataReader.GetNullableDecimal(coInsPct);
          rowData.DeductibleDiscPct = dataReader.GetNullableDecimal(deductibleDiscPct);
          rowData.ProcessingOrder = dataReader.GetNullableInt32(processingOrder);
          // EffDt, ExpDt and FrmEditionDt are the three dates; FrmNo and YesNoInd go through the
          // string helper.
          rowData.EffDt = dataReader.GetNullableDateTime(effDt);
          rowData.ExpDt = dataReader.GetNullableDateTime(expDt);
          rowData.DiscSurchargePrem = dataReader.GetNullableDecimal(discSurchargePrem);
          rowData.TerritoryCd = dataReader.GetDefaultableString(territoryCd);
          rowData.NumOf1 = dataReader.GetNullableInt32(numOf1);
          rowData.NumOf2 = dataReader.GetNullableInt32(numOf2);
          rowData.NumOf3 = dataReader.GetNullableInt32(numOf3);
          rowData.YesNoInd = dataReader.GetDefaultableString(yesNoInd);
          rowData.RatingBasisCd = dataReader.GetDefaultableString(ratingBasisCd);
          rowData.FrmNo = dataReader.GetDefaultableString(frmNo);
          rowData.FrmEditionDt = dataReader.GetNullableDateTime(frmEditionDt);
          rowData.StatuatoryLimitsInd = dataReader.GetDefaultableString(StatuatoryLimitsInd);
          rowData.TypeOfCovCd = dataReader.GetDefaultableString(TypeOfCovCd);
          
          existingXSetData.Add(rowData);
        }
      }
      return existingXSetData;
    }
  }
}
