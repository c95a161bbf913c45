/*
 * Reads the XSETCommlAutoPolicyInfo rows for one XSet header into CommlAutoPolicyInfoRow objects.
 * The work follows a fixed sequence: build a parameterized SELECT, execute it through CDatabase,
 * resolve all 38 column ordinals, then map each row field by field. The columns fall into four
 * read styles. XSetID uses GetInt32, and LinkInd plus the four NumVeh counts use GetNullableInt32.
 * The six Pct and Amt columns use GetNullableDecimal, and the remaining 26 indicator, code and
 * text columns use GetDefaultableString. Unlike the non-owned and coverage loaders, this table
 * selects no parent or reference XSet ID, only XSetID and LinkInd.
 */
using System.Data.SqlClient;
using System.Data;
using SISNetUtilities;
using System.ServiceModel;
using PhxCompS;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CommlAutoPolicyInfoLoader : XSetTableLoaderBase
  {
    public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
    {
      // Allocated up front and returned as the base XSetTableBase type, so callers get an empty
      // table, not null, when the header has no policy info rows.
      XSetTable<CommlAutoPolicyInfoRow> rows = new XSetTable<CommlAutoPolicyInfoRow>();

      // The query has no ORDER BY, so rows enter the table in whatever order the database returns
      // them. Adding a column takes four matching edits: this list, an ordinal lookup, an
      // assignment in the loop, and a property on CommlAutoPolicyInfoRow.
      SqlCommand commlAutoPolicyInfoCmd = new SqlCommand(@"SELECT XSetID, LinkInd, CompensationPTInd, ContingentCovFOBInd, DrvPhysicalsInd, DrvRecruitingMethodInd, DrvTestingInd, DrvTrainingCd, HaulForOthersInd, HireEquipmentInd, InsuringAgreementInd, LeasedWithOperatorInd, LeaseVehToOthersInd, LeasedPct, MaxExposureAllVehAmt, MaxExposureLocAmt, MaxExposureVehAmt, MVRVerificationInd, NumVehOwned, NumVehInFleet, NumVehPDDisc, NumVehCovered, OthersUnderPermitInd, BelongToOthersPct, AnnGrsSalesFOBPct, PrimaryRtgJurisdiction, RadiusExceededInd, TargetCommoditiesInd, CarrierTcd, ShipperTcd, VehMaintInd, PrimaryRJCd, CovForCAInd, CovForMXInd, CovForUSInd, DestinationPoint, DeparturePoint, GarageDesc
                FROM XSETCommlAutoPolicyInfo
                WHERE XSETHeaderID = @XSETHeaderID");

      // The header ID travels as a typed Int parameter, so the SQL text never changes between
      // calls.
      SqlParameter xsetHeaderIDParm = commlAutoPolicyInfoCmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParm.Value = xsetHeaderID;

      // The using block disposes the reader even when a GetOrdinal or mapping call throws; in that
      // case the partly filled table is discarded and the exception reaches the caller.
      using (IDataReader dataReader = database.ExecuteReader(commlAutoPolicyInfoCmd))
      {
        // Each ordinal is the zero-based position of the name in the SELECT list. For example,
        // XSetID resolves to 0, LinkInd to 1 and GarageDesc to 37. Because lookup is by name,
        // reordering the SELECT list does not require changing the assignments below.
        int XSetIDOrdinal = dataReader.GetOrdinal("XSetID");
        int LinkIndOrdinal = dataReader.GetOrdinal("LinkInd");
        int CompensationPTIndOrdinal = dataReader.GetOrdinal("CompensationPTInd");
        int ContingentCovFOBIndOrdinal = dataReader.GetOrdinal("ContingentCovFOBInd");
        int DrvPhysicalsIndOrdinal = dataReader.GetOrdinal("DrvPhysicalsInd");
        int DrvRecruitingMethodIndOrdinal = dataReader.GetOrdinal("DrvRecruitingMethodInd");
        int DrvTestingIndOrdinal = dataReader.GetOrdinal("DrvTestingInd");
        int DrvTrainingCdOrdinal = dataReader.GetOrdinal("DrvTrainingCd");
        int HaulForOthersIndOrdinal = dataReader.GetOrdinal("HaulForOthersInd");
        int HireEquipmentIndOrdinal = dataReader.GetOrdinal("HireEquipmentInd");
        int InsuringAgreementIndOrdinal = dataReader.GetOrdinal("InsuringAgreementInd");
        int LeasedWithOperatorIndOrdinal = dataReader.GetOrdinal("LeasedWithOperatorInd");
        int LeaseVehToOthersIndOrdinal = dataReader.GetOrdinal("LeaseVehToOthersInd");
        int LeasedPctOrdinal = dataReader.GetOrdinal("LeasedPct");
        int MaxExposureAllVehAmtOrdinal = dataReader.GetOrdinal("MaxExposureAllVehAmt");
        int MaxExposureLocAmtOrdinal = dataReader.GetOrdinal("MaxExposureLocAmt");
        int MaxExposureVehAmtOrdinal = dataReader.GetOrdinal("MaxExposureVehAmt");
        int MVRVerificationIndOrdinal = dataReader.GetOrdinal("MVRVerificationInd");
        int NumVehOwnedOrdinal = dataReader.GetOrdinal("NumVehOwned");
        int NumVehInFleetOrdinal = dataReader.GetOrdinal("NumVehInFleet");
        int NumVehPDDiscOrdinal = dataReader.GetOrdinal("NumVehPDDisc");
        int NumVehCoveredOrdinal = dataReader.GetOrdinal("NumVehCovered");
        int OthersUnderPermitIndOrdinal = dataReader.GetOrdinal("OthersUnderPermitInd");
        int BelongToOthersPctOrdinal = dataReader.GetOrdinal("BelongToOthersPct");
        int AnnGrsSalesFOBPctOrdinal = dataReader.GetOrdinal("AnnGrsSalesFOBPct");
        int PrimaryRtgJurisdictionOrdinal = dataReader.GetOrdinal("PrimaryRtgJurisdiction");
        int RadiusExceededIndOrdinal = dataReader.GetOrdinal("RadiusExceededInd");
        int TargetCommoditiesIndOrdinal = dataReader.GetOrdinal("TargetCommoditiesInd");
        int CarrierTcdOrdinal = dataReader.GetOrdinal("CarrierTcd");
        int ShipperTcdOrdinal = dataReader.GetOrdinal("ShipperTcd");
        int VehMaintIndOrdinal = dataReader.GetOrdinal("VehMaintInd");
        int PrimaryRJCdOrdinal = dataReader.GetOrdinal("PrimaryRJCd");
        int CovForCAIndOrdinal = dataReader.GetOrdinal("CovForCAInd");
        int CovForMXIndOrdinal = dataReader.GetOrdinal("CovForMXInd");
        int CovForUSIndOrdinal = dataReader.GetOrdinal("CovForUSInd");
        int DestinationPointOrdinal = dataReader.GetOrdinal("DestinationPoint");
        int DeparturePointOrdinal = dataReader.GetOrdinal("DeparturePoint");
        int GarageDescOrdinal = dataReader.GetOrdinal("GarageDesc");

        // One CommlAutoPolicyInfoRow is produced per result row, so a header with three matching
        // rows yields a table of three entries.
        while (dataReader.Read())
        {
          CommlAutoPolicyInfoRow row = new CommlAutoPolicyInfoRow();

          // XSetID is read without a null-handling helper, unlike every other column in this
          // loader.
          row.XSetID = dataReader.GetInt32(XSetIDOrdinal);
          // LinkInd is nullable here, as it is in every loader in this group.
          row.LinkInd = dataReader.GetNullableInt32(LinkIndOrdinal);
          // Indicator and code columns all go through GetDefaultableString. The row stores
          // whatever that helper returns and does not interpret the value.
          row.CompensationPTInd = dataReader.GetDefaultableString(CompensationPTIndOrdinal);
          row.ContingentCovFOBInd = dataReader.GetDefaultableString(ContingentCovFOBIndOrdinal);
          row.DrvPhysicalsInd = dataReader.GetDefaultableString(DrvPhysicalsIndOrdinal);
          row.DrvRecruitingMethodInd = dataReader.GetDefaultableString(DrvRecruitingMethodIndOrdinal);
          row.DrvTestingInd = dataReader.GetDefaultableString(DrvTestingIndOrdinal);
          row.DrvTrainingCd = dataReader.GetDefaultableString(DrvTrainingCdOrdinal);
          row.HaulForOthersInd = dataReader.GetDefaultableString(HaulForOthersIndOrdinal);
          row.HireEquipmentInd = dataReader.GetDefaultableString(HireEquipmentIndOrdinal);
          row.InsuringAgreementInd = dataReader.GetDefaultableString(InsuringAgreementIndOrdinal);
          row.LeasedWithOperatorInd = dataReader.GetDefaultableString(LeasedWithOperatorIndOrdinal);
          row.LeaseVehToOthersInd = dataReader.GetDefaultableString(LeaseVehToOthersIndOrdinal);
          // LeasedPct, the three MaxExposure amounts, BelongToOthersPct and AnnGrsSalesFOBPct are
          // the only columns read as nullable decimals.
          row.LeasedPct = dataReader.GetNullableDecimal(LeasedPctOrdinal);
          row.MaxExposureAllVehAmt = dataReader.GetNullableDecimal(MaxExposureAllVehAmtOrdinal);
          row.MaxExposureLocAmt = dataReader.GetNullableDecimal(MaxExposureLocAmtOrdinal);
          row.MaxExposureVehAmt = dataReader.GetNullableDecimal(MaxExposureVehAmtOrdinal);
          row.MVRVerificationInd = dataReader.GetDefaultableString(MVRVerificationIndOrdinal);
          // The four vehicle counts are read as nullable 32-bit integers. The loader does not
          // check them against one another, for example owned against fleet.
          row.NumVehOwned = dataReader.GetNullableInt32(NumVehOwnedOrdinal);
          row.NumVehInFleet = dataReader.GetNullableInt32(NumVehInFleetOrdinal);
          row.NumVehPDDisc = dataReader.GetNullableInt32(NumVehPDDiscOrdinal);
          row.NumVehCovered = dataReader.GetNullableInt32(NumVehCoveredOrdinal);
          row.OthersUnderPermitInd = dataReader.GetDefaultableString(OthersUnderPermitIndOrdinal);
          row.BelongToOthersPct = dataReader.GetNullableDecimal(BelongToOthersPctOrdinal);
          row.AnnGrsSalesFOBPct = dataReader.GetNullableDecimal(AnnGrsSalesFOBPctOrdinal);
          // PrimaryRtgJurisdiction and PrimaryRJCd are separate columns, each read as a string
          // into its own property.
          row.PrimaryRtgJurisdiction = dataReader.GetDefaultableString(PrimaryRtgJurisdictionOrdinal);
          row.RadiusExceededInd = dataReader.GetDefaultableString(RadiusExceededIndOrdinal);
          row.TargetCommoditiesInd = dataReader.GetDefaultableString(TargetCommoditiesIndOrdinal);
          row.CarrierTcd = dataReader.GetDefaultableString(CarrierTcdOrdinal);
          row.ShipperTcd = dataReader.GetDefaultableString(ShipperTcdOrdinal);
          row.VehMaintInd = dataReader.GetDefaultableString(VehMaintIndOrdinal);
          row.PrimaryRJCd = dataReader.GetDefaultableString(PrimaryRJCdOrdinal);
          // The three CovFor indicators are independent string columns; the loader places no rule
          // on how many of them are set.
          row.CovForCAInd = dataReader.GetDefaultableString(CovForCAIndOrdinal);
          row.CovForMXInd = dataReader.GetDefaultableString(CovForMXIndOrdinal);
          row.CovForUSInd = dataReader.GetDefaultableString(CovForUSIndOrdinal);
          row.DestinationPoint = dataReader.GetDefaultableString(DestinationPointOrdinal);
          row.DeparturePoint = dataReader.GetDefaultableString(DeparturePointOrdinal);
          row.GarageDesc = dataReader.GetDefaultableString(GarageDescOrdinal);

          // Rows are appended in reader order and never deduplicated, so repeated XSetIDs from the
          // database stay repeated.
          rows.Add(row);
        }
      }

      return rows;
    }
  }
}
