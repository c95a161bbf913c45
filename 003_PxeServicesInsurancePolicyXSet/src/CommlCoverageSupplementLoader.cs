/*
 * Loads the XSETCommlCoverageSupplement rows for one XSet header into CommlCoverageSupplementRow
 * objects. The method binds the header ID, executes through CDatabase, and resolves 18 ordinals
 * once. It then maps each row with nullable-int, nullable-date, nullable-decimal and
 * defaultable-string reads. Rows point to other XSet rows through RefXSETID rather than a parent
 * ID.
 */
using System.Data.SqlClient;
using System.Data;
using SISNetUtilities;
using System.ServiceModel;
using PhxCompS;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CommlCoverageSupplementLoader : XSetTableLoaderBase
  {
    public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
    {
      // An empty result produces an empty table, never null, because the table exists before the
      // query runs.
      XSetTable<CommlCoverageSupplementRow> rows = new XSetTable<CommlCoverageSupplementRow>();

      // Adding or removing a column here must be mirrored in the ordinal block and the assignments
      // below, or GetOrdinal will fail for the missing name.
      SqlCommand commlCoverageSupplementCmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, BlanketNo, CovSubCd, CurRetroDt, SelfInsRetentionTcd, SelfInsRetentionVal, FootNoteInd, CoInsPct, ProposedRetroDt, RtgFac, RptPeriodCd, SubjectOptionsTitleCd, PremOpRt, ProdRt, BlanketLimitationInd, BlanketLimitationPct
                FROM XSETCommlCoverageSupplement
                WHERE XSETHeaderID = @XSETHeaderID");

      SqlParameter xsetHeaderIDParm = commlCoverageSupplementCmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParm.Value = xsetHeaderID;

      using (IDataReader dataReader = database.ExecuteReader(commlCoverageSupplementCmd))
      {
        int XSetIDOrdinal = dataReader.GetOrdinal("XSetID");
        // RefXSETID takes the place of the ParentXSETID used by some sibling tables.
        int RefXSETIDOrdinal = dataReader.GetOrdinal("RefXSETID");
        int LinkIndOrdinal = dataReader.GetOrdinal("LinkInd");
        int BlanketNoOrdinal = dataReader.GetOrdinal("BlanketNo");
        int CovSubCdOrdinal = dataReader.GetOrdinal("CovSubCd");
        // CurRetroDt and ProposedRetroDt are the only date columns; both are read later as
        // nullable DateTime values.
        int CurRetroDtOrdinal = dataReader.GetOrdinal("CurRetroDt");
        int SelfInsRetentionTcdOrdinal = dataReader.GetOrdinal("SelfInsRetentionTcd");
        int SelfInsRetentionValOrdinal = dataReader.GetOrdinal("SelfInsRetentionVal");
        int FootNoteIndOrdinal = dataReader.GetOrdinal("FootNoteInd");
        int CoInsPctOrdinal = dataReader.GetOrdinal("CoInsPct");
        int ProposedRetroDtOrdinal = dataReader.GetOrdinal("ProposedRetroDt");
        int RtgFacOrdinal = dataReader.GetOrdinal("RtgFac");
        int RptPeriodCdOrdinal = dataReader.GetOrdinal("RptPeriodCd");
        int SubjectOptionsTitleCdOrdinal = dataReader.GetOrdinal("SubjectOptionsTitleCd");
        int PremOpRtOrdinal = dataReader.GetOrdinal("PremOpRt");
        int ProdRtOrdinal = dataReader.GetOrdinal("ProdRt");
        int BlanketLimitationIndOrdinal = dataReader.GetOrdinal("BlanketLimitationInd");
        int BlanketLimitationPctOrdinal = dataReader.GetOrdinal("BlanketLimitationPct");

        while (dataReader.Read())
        {
          CommlCoverageSupplementRow row = new CommlCoverageSupplementRow();

          // XSetID uses plain GetInt32 and so gets no null handling here; every other field uses a
          // helper.
          row.XSetID = dataReader.GetInt32(XSetIDOrdinal);
          row.RefXSETID = dataReader.GetNullableInt32(RefXSETIDOrdinal);
          row.LinkInd = dataReader.GetNullableInt32(LinkIndOrdinal);
          row.BlanketNo = dataReader.GetNullableInt32(BlanketNoOrdinal);
          row.CovSubCd = dataReader.GetDefaultableString(CovSubCdOrdinal);
          row.CurRetroDt = dataReader.GetNullableDateTime(CurRetroDtOrdinal);
          // SelfInsRetentionTcd and SelfInsRetentionVal form a code-and-value pair. They are read
          // as a string and a nullable int, and the loader does not combine them.
          row.SelfInsRetentionTcd = dataReader.GetDefaultableString(SelfInsRetentionTcdOrdinal);
          row.SelfInsRetentionVal = dataReader.GetNullableInt32(SelfInsRetentionValOrdinal);
          row.FootNoteInd = dataReader.GetDefaultableString(FootNoteIndOrdinal);
          row.CoInsPct = dataReader.GetNullableDecimal(CoInsPctOrdinal);
          row.ProposedRetroDt = dataReader.GetNullableDateTime(ProposedRetroDtOrdinal);
          // RtgFac is read as a nullable integer, while PremOpRt and ProdRt below are nullable
          // decimals.
          row.RtgFac = dataReader.GetNullableInt32(RtgFacOrdinal);
          row.RptPeriodCd = dataReader.GetDefaultableString(RptPeriodCdOrdinal);
          row.SubjectOptionsTitleCd = dataReader.GetDefaultableString(SubjectOptionsTitleCdOrdinal);
          row.PremOpRt = dataReader.GetNullableDecimal(PremOpRtOrdinal);
          row.ProdRt = dataReader.GetNullableDecimal(ProdRtOrdinal);
          // BlanketNo, BlanketLimitationInd and BlanketLimitationPct are mapped independently; the
          // loader does not require the Pct to be present when the Ind is set.
          row.BlanketLimitationInd = dataReader.GetDefaultableString(BlanketLimitationIndOrdinal);
          row.BlanketLimitationPct = dataReader.GetNullableDecimal(BlanketLimitationPctOrdinal);

          // Rows are appended as read, with no ordering or duplicate check.
          rows.Add(row);
        }
      }

      return rows;
    }
  }
}
