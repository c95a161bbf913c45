/*
 * Loads the XSETDwellStateSupplement rows for one XSet header into an XSetTable of
 * DwellStateSupplementRow. It uses the same steps as the other loaders: a parameterized SELECT,
 * ordinals resolved once, then one new row per record copied over 35 columns and appended in
 * reader order. Each row carries a ParentXSETID rather than a RefXSETID.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Loader for the XSETDwellStateSupplement table, selected through the XSetTableLoaderBase.Load
    /// override; it holds no state between calls.
    /// </summary>
    public class DwellStateSupplementLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Produces one table per call. A header with no supplement rows yields an empty table,
        /// because the loop body never runs.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // Created up front so the empty-result case still returns a table.
            var table = new XSetTable<DwellStateSupplementRow>();
            // Column order here sets the ordinals: XSetID is 0, ParentXSETID is 1 and
            // FireRecordCdInd is 34. XSETHeaderID only filters and is not returned.
            var command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, BrushFireRt, ChimneyCd, ClsDApplicableInd, ClsHProtWarrantyInd, ContinuousRenewalInd, DistToBrush, DistToOceanWater, DwellInsurableAmt, EarthquakeCountyCd, ExposureWarranty, DistATFPlain, FireRecordPct, FringeRtInd, HydrantLocCd, HydrantMunicipality, HydrantTcd, InspectionCdtInd, KeyRt, MineSubsidenceCd, NumEntrances, PlaceCd, RtgCd, RenieSquare, RiskNoBrushHazard, RuralFireProtDistrictCd, RuralProtInd, SeacoastWPCd, SingleEntryApartmentInd, TenantsREAmt, WindPlanInd, BrushFSAmt, FireRecordCdInd
                FROM XSETDwellStateSupplement
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header ID is bound as a typed Int parameter instead of being put into the query
            // text.
            var xsetHeaderIDParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIDParam.Value = xsetHeaderID;
            // The reader is disposed when the block exits, whether the loop finishes or a getter
            // throws.
            using (IDataReader reader = database.ExecuteReader(command))
            {
                // All 35 ordinals are resolved before the first Read. A name missing from the
                // SELECT makes GetOrdinal throw IndexOutOfRangeException here, before any row is
                // built.
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                // ParentXSETID takes the place where the Dwell loader reads RefXSETID, and it is
                // read the same nullable way.
                int parentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int brushFireRtOrdinal = reader.GetOrdinal("BrushFireRt");
                int chimneyCdOrdinal = reader.GetOrdinal("ChimneyCd");
                int clsDApplicableIndOrdinal = reader.GetOrdinal("ClsDApplicableInd");
                int clsHProtWarrantyIndOrdinal = reader.GetOrdinal("ClsHProtWarrantyInd");
                int continuousRenewalIndOrdinal = reader.GetOrdinal("ContinuousRenewalInd");
                int distToBrushOrdinal = reader.GetOrdinal("DistToBrush");
                int distToOceanWaterOrdinal = reader.GetOrdinal("DistToOceanWater");
                int dwellInsurableAmtOrdinal = reader.GetOrdinal("DwellInsurableAmt");
                int earthquakeCountyCdOrdinal = reader.GetOrdinal("EarthquakeCountyCd");
                int exposureWarrantyOrdinal = reader.GetOrdinal("ExposureWarranty");
                int distATFPlainOrdinal = reader.GetOrdinal("DistATFPlain");
                int fireRecordPctOrdinal = reader.GetOrdinal("FireRecordPct");
                int fringeRtIndOrdinal = reader.GetOrdinal("FringeRtInd");
                int hydrantLocCdOrdinal = reader.GetOrdinal("HydrantLocCd");
                int hydrantMunicipalityOrdinal = reader.GetOrdinal("HydrantMunicipality");
                int hydrantTcdOrdinal = reader.GetOrdinal("HydrantTcd");
                int inspectionCdtIndOrdinal = reader.GetOrdinal("InspectionCdtInd");
                int keyRtOrdinal = reader.GetOrdinal("KeyRt");
                int mineSubsidenceCdOrdinal = reader.GetOrdinal("MineSubsidenceCd");
                int numEntrancesOrdinal = reader.GetOrdinal("NumEntrances");
                int placeCdOrdinal = reader.GetOrdinal("PlaceCd");
                int rtgCdOrdinal = reader.GetOrdinal("RtgCd");
                int renieSquareOrdinal = reader.GetOrdinal("RenieSquare");
                int riskNoBrushHazardOrdinal = reader.GetOrdinal("RiskNoBrushHazard");
                int ruralFireProtDistrictCdOrdinal = reader.GetOrdinal("RuralFireProtDistrictCd");
                int ruralProtIndOrdinal = reader.GetOrdinal("RuralProtInd");
                int seacoastWPCdOrdinal = reader.GetOrdinal("SeacoastWPCd");
                int singleEntryApartmentIndOrdinal = reader.GetOrdinal("SingleEntryApartmentInd");
                int tenantsREAmtOrdinal = reader.GetOrdinal("TenantsREAmt");
                int windPlanIndOrdinal = reader.GetOrdinal("WindPlanInd");
                int brushFSAmtOrdinal = reader.GetOrdinal("BrushFSAmt");
                // FireRecordCdInd is the last selected column, ordinal 34.
                int fireRecordCdIndOrdinal = reader.GetOrdinal("FireRecordCdInd");

                // Runs once per returned record and stops when Read returns false.
                while (reader.Read())
                {
                    var row = new DwellStateSupplementRow();

                    // XSetID is read with the plain GetInt32, unlike every other column here, so
                    // each supplement row needs a value in it.
                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    // Rates and amounts (BrushFireRt, KeyRt, FireRecordPct, DwellInsurableAmt,
                    // TenantsREAmt, BrushFSAmt) all go through GetNullableDecimal.
                    row.BrushFireRt = reader.GetNullableDecimal(brushFireRtOrdinal);
                    row.ChimneyCd = reader.GetDefaultableString(chimneyCdOrdinal);
                    row.ClsDApplicableInd = reader.GetDefaultableString(clsDApplicableIndOrdinal);
                    row.ClsHProtWarrantyInd = reader.GetDefaultableString(clsHProtWarrantyIndOrdinal);
                    row.ContinuousRenewalInd = reader.GetDefaultableString(continuousRenewalIndOrdinal);
                    // Distance columns DistToBrush, DistToOceanWater and DistATFPlain are read as
                    // integers. Their getter must change together with the column type.
                    row.DistToBrush = reader.GetNullableInt32(distToBrushOrdinal);
                    row.DistToOceanWater = reader.GetNullableInt32(distToOceanWaterOrdinal);
                    row.DwellInsurableAmt = reader.GetNullableDecimal(dwellInsurableAmtOrdinal);
                    row.EarthquakeCountyCd = reader.GetDefaultableString(earthquakeCountyCdOrdinal);
                    row.ExposureWarranty = reader.GetNullableInt32(exposureWarrantyOrdinal);
                    row.DistATFPlain = reader.GetNullableInt32(distATFPlainOrdinal);
                    row.FireRecordPct = reader.GetNullableDecimal(fireRecordPctOrdinal);
                    row.FringeRtInd = reader.GetDefaultableString(fringeRtIndOrdinal);
                    row.HydrantLocCd = reader.GetDefaultableString(hydrantLocCdOrdinal);
                    row.HydrantMunicipality = reader.GetDefaultableString(hydrantMunicipalityOrdinal);
                    row.HydrantTcd = reader.GetDefaultableString(hydrantTcdOrdinal);
                    row.InspectionCdtInd = reader.GetDefaultableString(inspectionCdtIndOrdinal);
                    // KeyRt is read as a decimal like the other rate columns.
                    row.KeyRt = reader.GetNullableDecimal(keyRtOrdinal);
                    row.MineSubsidenceCd = reader.GetDefaultableString(mineSubsidenceCdOrdinal);
                    row.NumEntrances = reader.GetNullableInt32(numEntrancesOrdinal);
                    row.PlaceCd = reader.GetDefaultableString(placeCdOrdinal);
                    row.RtgCd = reader.GetDefaultableString(rtgCdOrdinal);
                    // RenieSquare is read as text through the same string helper as the code
                    // columns.
                    row.RenieSquare = reader.GetDefaultableString(renieSquareOrdinal);
                    row.RiskNoBrushHazard = reader.GetDefaultableString(riskNoBrushHazardOrdinal);
                    row.RuralFireProtDistrictCd = reader.GetDefaultableString(ruralFireProtDistrictCdOrdinal);
                    row.RuralProtInd = reader.GetDefaultableString(ruralProtIndOrdinal);
                    row.SeacoastWPCd = reader.GetDefaultableString(seacoastWPCdOrdinal);
                    row.SingleEntryApartmentInd = reader.GetDefaultableString(singleEntryApartmentIndOrdinal);
                    row.TenantsREAmt = reader.GetNullableDecimal(tenantsREAmtOrdinal);
                    row.WindPlanInd = reader.GetDefaultableString(windPlanIndOrdinal);
                    row.BrushFSAmt = reader.GetNullableDecimal(brushFSAmtOrdinal);
                    // FireRecordCdInd is the last assignment. Any new column needs a matching
                    // entry in the SELECT, in the ordinals and here.
                    row.FireRecordCdInd = reader.GetDefaultableString(fireRecordCdIndOrdinal);

                    // Rows keep the reader's order, and the query has no ORDER BY.
                    table.Add(row);
                }
            }

            // Returned after the reader is closed, holding every matching row.
            return table;
        }
    }
}
