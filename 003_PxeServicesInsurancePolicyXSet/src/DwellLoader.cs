/*
 * Reads every XSETDwell row that belongs to one XSet header into an in-memory XSetTable of
 * DwellRow objects. Load builds a SELECT filtered by a typed header-ID parameter and runs it
 * through the CDatabase. It resolves each column's ordinal once, then walks the reader, copying
 * all 70 columns into a fresh DwellRow per record and appending that row to the table. Each call
 * makes its own command, reader and table, so calls share no state, and the reader is disposed
 * before the table is returned. The SQL column list, the GetOrdinal names and the per-column
 * getters must stay in step.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Loader for the XSETDwell table, plugged in through the XSetTableLoaderBase.Load override; it
    /// keeps no fields of its own.
    /// </summary>
    public class DwellLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns the rows for xsetHeaderID as the base XSetTableBase type, so a caller that needs
        /// DwellRow members must know the concrete table type. The database argument is used only
        /// for ExecuteReader.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The table is created before the query runs, so a header with no dwelling rows still
            // gets an empty table back rather than null.
            var table = new XSetTable<DwellRow>();
            // XSETHeaderID is used only as the filter and is not in the SELECT list, so the rows
            // do not carry it. The order of this list fixes each column's ordinal: XSetID is 0 and
            // GrossRcptsFarming is 69.
            var command = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, PrincipalUnitAtRiskInd, PolicyTcd, PurchaseDt, PurchasePriceAmt, OilStorageTankLocCd, WiringTcd, WiringInspectedDt, HousekeepingCondCd, StormShuttersCd, FlrUnitLoc, NumOtherStructures, OtherStructureAmt, AddResdInd, FullTimeResd, PartTimeResd, LandArea, ThermoCCHInd, DogTcd, HillsidePct, HillsideIncline, PublicOfficeInd, AreaTypeSurroundingCd, RentedToOthersInd, BusinessConductedInd, AddResdCarrierCd, AddResdPolicyNo, RetrofitBoltInd, PrevLocNo, CommlExposureInd, YrOccupancy, NumRooms, NumApartments, ResdTcd, DwellUseCd, OccupancyTcd, VisibilityInd, DayTimeOccupancyInd, LenRentedToOthers, LenCOccupied, TerritoryCd, PersonalLTCd, OLAndTCd, ClsSpecificRtCd, HomeRtgCdtCd, PremGrp, ECPremGrp, FireECRt, WindClsCd, NumResd, NumFamilies, PlumbingCondCd, PlumbingLeaksInd, WindSLMFeature, UnderConstInd, HillSideInd, OtherStructureInd, DwellLocCd, FireDistrict, FireDistrictCd, ResidenceCondCd, ULApprovalCls, RoofCondCd, NumPartTimeEmp, DistMeasureCd, DistTidalWater, GrossRcptsFarming
                FROM XSETDwell
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header ID goes to the server as a typed Int parameter and is never spliced into
            // the SQL text. The name here must match the @XSETHeaderID placeholder exactly.
            var xsetHeaderIDParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIDParam.Value = xsetHeaderID;
            // The using block disposes the reader when the loop ends, and also if a getter throws
            // partway through, so no partly read reader is left open.
            using (IDataReader reader = database.ExecuteReader(command))
            {
                // Ordinals are looked up by name once, before the loop, and every row then reads
                // by integer index. GetOrdinal throws IndexOutOfRangeException if a name is not in
                // the result set, so renaming a column in the SELECT without renaming it here
                // fails before any row is read.
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int refXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                // PKGRefXSETID is a second reference ID next to RefXSETID; both are read through
                // the same nullable integer helper.
                int pKGRefXSETIDOrdinal = reader.GetOrdinal("PKGRefXSETID");
                int principalUnitAtRiskIndOrdinal = reader.GetOrdinal("PrincipalUnitAtRiskInd");
                int policyTcdOrdinal = reader.GetOrdinal("PolicyTcd");
                int purchaseDtOrdinal = reader.GetOrdinal("PurchaseDt");
                int purchasePriceAmtOrdinal = reader.GetOrdinal("PurchasePriceAmt");
                int oilStorageTankLocCdOrdinal = reader.GetOrdinal("OilStorageTankLocCd");
                int wiringTcdOrdinal = reader.GetOrdinal("WiringTcd");
                int wiringInspectedDtOrdinal = reader.GetOrdinal("WiringInspectedDt");
                int housekeepingCondCdOrdinal = reader.GetOrdinal("HousekeepingCondCd");
                int stormShuttersCdOrdinal = reader.GetOrdinal("StormShuttersCd");
                int flrUnitLocOrdinal = reader.GetOrdinal("FlrUnitLoc");
                int numOtherStructuresOrdinal = reader.GetOrdinal("NumOtherStructures");
                int otherStructureAmtOrdinal = reader.GetOrdinal("OtherStructureAmt");
                int addResdIndOrdinal = reader.GetOrdinal("AddResdInd");
                int fullTimeResdOrdinal = reader.GetOrdinal("FullTimeResd");
                int partTimeResdOrdinal = reader.GetOrdinal("PartTimeResd");
                int landAreaOrdinal = reader.GetOrdinal("LandArea");
                int thermoCCHIndOrdinal = reader.GetOrdinal("ThermoCCHInd");
                int dogTcdOrdinal = reader.GetOrdinal("DogTcd");
                int hillsidePctOrdinal = reader.GetOrdinal("HillsidePct");
                int hillsideInclineOrdinal = reader.GetOrdinal("HillsideIncline");
                int publicOfficeIndOrdinal = reader.GetOrdinal("PublicOfficeInd");
                int areaTypeSurroundingCdOrdinal = reader.GetOrdinal("AreaTypeSurroundingCd");
                int rentedToOthersIndOrdinal = reader.GetOrdinal("RentedToOthersInd");
                int businessConductedIndOrdinal = reader.GetOrdinal("BusinessConductedInd");
                int addResdCarrierCdOrdinal = reader.GetOrdinal("AddResdCarrierCd");
                int addResdPolicyNoOrdinal = reader.GetOrdinal("AddResdPolicyNo");
                int retrofitBoltIndOrdinal = reader.GetOrdinal("RetrofitBoltInd");
                int prevLocNoOrdinal = reader.GetOrdinal("PrevLocNo");
                int commlExposureIndOrdinal = reader.GetOrdinal("CommlExposureInd");
                int yrOccupancyOrdinal = reader.GetOrdinal("YrOccupancy");
                int numRoomsOrdinal = reader.GetOrdinal("NumRooms");
                int numApartmentsOrdinal = reader.GetOrdinal("NumApartments");
                int resdTcdOrdinal = reader.GetOrdinal("ResdTcd");
                int dwellUseCdOrdinal = reader.GetOrdinal("DwellUseCd");
                int occupancyTcdOrdinal = reader.GetOrdinal("OccupancyTcd");
                int visibilityIndOrdinal = reader.GetOrdinal("VisibilityInd");
                int dayTimeOccupancyIndOrdinal = reader.GetOrdinal("DayTimeOccupancyInd");
                int lenRentedToOthersOrdinal = reader.GetOrdinal("LenRentedToOthers");
                int lenCOccupiedOrdinal = reader.GetOrdinal("LenCOccupied");
                int territoryCdOrdinal = reader.GetOrdinal("TerritoryCd");
                int personalLTCdOrdinal = reader.GetOrdinal("PersonalLTCd");
                int oLAndTCdOrdinal = reader.GetOrdinal("OLAndTCd");
                int clsSpecificRtCdOrdinal = reader.GetOrdinal("ClsSpecificRtCd");
                int homeRtgCdtCdOrdinal = reader.GetOrdinal("HomeRtgCdtCd");
                int premGrpOrdinal = reader.GetOrdinal("PremGrp");
                int eCPremGrpOrdinal = reader.GetOrdinal("ECPremGrp");
                int fireECRtOrdinal = reader.GetOrdinal("FireECRt");
                int windClsCdOrdinal = reader.GetOrdinal("WindClsCd");
                int numResdOrdinal = reader.GetOrdinal("NumResd");
                int numFamiliesOrdinal = reader.GetOrdinal("NumFamilies");
                int plumbingCondCdOrdinal = reader.GetOrdinal("PlumbingCondCd");
                int plumbingLeaksIndOrdinal = reader.GetOrdinal("PlumbingLeaksInd");
                int windSLMFeatureOrdinal = reader.GetOrdinal("WindSLMFeature");
                int underConstIndOrdinal = reader.GetOrdinal("UnderConstInd");
                int hillSideIndOrdinal = reader.GetOrdinal("HillSideInd");
                int otherStructureIndOrdinal = reader.GetOrdinal("OtherStructureInd");
                int dwellLocCdOrdinal = reader.GetOrdinal("DwellLocCd");
                int fireDistrictOrdinal = reader.GetOrdinal("FireDistrict");
                int fireDistrictCdOrdinal = reader.GetOrdinal("FireDistrictCd");
                int residenceCondCdOrdinal = reader.GetOrdinal("ResidenceCondCd");
                int uLApprovalClsOrdinal = reader.GetOrdinal("ULApprovalCls");
                int roofCondCdOrdinal = reader.GetOrdinal("RoofCondCd");
                int numPartTimeEmpOrdinal = reader.GetOrdinal("NumPartTimeEmp");
                int distMeasureCdOrdinal = reader.GetOrdinal("DistMeasureCd");
                int distTidalWaterOrdinal = reader.GetOrdinal("DistTidalWater");
                // GrossRcptsFarming is the last of the 70 columns. Following the SELECT order
                // above, its ordinal is 69.
                int grossRcptsFarmingOrdinal = reader.GetOrdinal("GrossRcptsFarming");

                // Each Read moves to the next record and returns false after the last one. With
                // zero matching rows the body never runs and the empty table from above is
                // returned.
                while (reader.Read())
                {
                    // A new row object is created for every record, so rows added earlier are
                    // never overwritten by later reads.
                    var row = new DwellRow();

                    // XSetID is the only column read with the plain GetInt32 instead of a nullable
                    // helper, so every XSETDwell row is expected to have a value in it.
                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    // The reference and link columns go through GetNullableInt32. What a NULL
                    // becomes is decided by that helper, not by this loader.
                    row.RefXSETID = reader.GetNullableInt32(refXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.PKGRefXSETID = reader.GetNullableInt32(pKGRefXSETIDOrdinal);
                    // Text columns all go through GetDefaultableString. The helper decides what a
                    // NULL text value turns into, and every string column in this loader gets the
                    // same treatment.
                    row.PrincipalUnitAtRiskInd = reader.GetDefaultableString(principalUnitAtRiskIndOrdinal);
                    row.PolicyTcd = reader.GetDefaultableString(policyTcdOrdinal);
                    // Dates use GetNullableDateTime, and the same pattern is repeated for
                    // WiringInspectedDt further down.
                    row.PurchaseDt = reader.GetNullableDateTime(purchaseDtOrdinal);
                    row.PurchasePriceAmt = reader.GetNullableDecimal(purchasePriceAmtOrdinal);
                    row.OilStorageTankLocCd = reader.GetDefaultableString(oilStorageTankLocCdOrdinal);
                    row.WiringTcd = reader.GetDefaultableString(wiringTcdOrdinal);
                    row.WiringInspectedDt = reader.GetNullableDateTime(wiringInspectedDtOrdinal);
                    row.HousekeepingCondCd = reader.GetDefaultableString(housekeepingCondCdOrdinal);
                    row.StormShuttersCd = reader.GetDefaultableString(stormShuttersCdOrdinal);
                    row.FlrUnitLoc = reader.GetNullableInt32(flrUnitLocOrdinal);
                    row.NumOtherStructures = reader.GetNullableInt32(numOtherStructuresOrdinal);
                    row.OtherStructureAmt = reader.GetNullableDecimal(otherStructureAmtOrdinal);
                    row.AddResdInd = reader.GetDefaultableString(addResdIndOrdinal);
                    row.FullTimeResd = reader.GetNullableInt32(fullTimeResdOrdinal);
                    row.PartTimeResd = reader.GetNullableInt32(partTimeResdOrdinal);
                    row.LandArea = reader.GetNullableInt32(landAreaOrdinal);
                    row.ThermoCCHInd = reader.GetDefaultableString(thermoCCHIndOrdinal);
                    row.DogTcd = reader.GetDefaultableString(dogTcdOrdinal);
                    // HillsidePct is read as a decimal, while HillsideIncline just below is read
                    // as an integer. Each getter has to agree with how its column is stored, and
                    // changing only one side can make the read fail.
                    row.HillsidePct = reader.GetNullableDecimal(hillsidePctOrdinal);
                    row.HillsideIncline = reader.GetNullableInt32(hillsideInclineOrdinal);
                    row.PublicOfficeInd = reader.GetDefaultableString(publicOfficeIndOrdinal);
                    row.AreaTypeSurroundingCd = reader.GetDefaultableString(areaTypeSurroundingCdOrdinal);
                    row.RentedToOthersInd = reader.GetDefaultableString(rentedToOthersIndOrdinal);
                    row.BusinessConductedInd = reader.GetDefaultableString(businessConductedIndOrdinal);
                    row.AddResdCarrierCd = reader.GetDefaultableString(addResdCarrierCdOrdinal);
                    row.AddResdPolicyNo = reader.GetDefaultableString(addResdPolicyNoOrdinal);
                    row.RetrofitBoltInd = reader.GetDefaultableString(retrofitBoltIndOrdinal);
                    row.PrevLocNo = reader.GetNullableInt32(prevLocNoOrdinal);
                    row.CommlExposureInd = reader.GetDefaultableString(commlExposureIndOrdinal);
                    row.YrOccupancy = reader.GetNullableInt32(yrOccupancyOrdinal);
                    // NumRooms is read as a decimal, while NumApartments on the next line is an
                    // integer. Keep these getters in line with the column types if either one
                    // changes.
                    row.NumRooms = reader.GetNullableDecimal(numRoomsOrdinal);
                    row.NumApartments = reader.GetNullableInt32(numApartmentsOrdinal);
                    row.ResdTcd = reader.GetDefaultableString(resdTcdOrdinal);
                    row.DwellUseCd = reader.GetDefaultableString(dwellUseCdOrdinal);
                    row.OccupancyTcd = reader.GetDefaultableString(occupancyTcdOrdinal);
                    row.VisibilityInd = reader.GetDefaultableString(visibilityIndOrdinal);
                    row.DayTimeOccupancyInd = reader.GetDefaultableString(dayTimeOccupancyIndOrdinal);
                    row.LenRentedToOthers = reader.GetNullableInt32(lenRentedToOthersOrdinal);
                    row.LenCOccupied = reader.GetNullableInt32(lenCOccupiedOrdinal);
                    row.TerritoryCd = reader.GetDefaultableString(territoryCdOrdinal);
                    row.PersonalLTCd = reader.GetDefaultableString(personalLTCdOrdinal);
                    row.OLAndTCd = reader.GetDefaultableString(oLAndTCdOrdinal);
                    row.ClsSpecificRtCd = reader.GetDefaultableString(clsSpecificRtCdOrdinal);
                    row.HomeRtgCdtCd = reader.GetDefaultableString(homeRtgCdtCdOrdinal);
                    row.PremGrp = reader.GetNullableInt32(premGrpOrdinal);
                    row.ECPremGrp = reader.GetNullableInt32(eCPremGrpOrdinal);
                    row.FireECRt = reader.GetNullableDecimal(fireECRtOrdinal);
                    row.WindClsCd = reader.GetDefaultableString(windClsCdOrdinal);
                    // NumResd, NumFamilies and NumPartTimeEmp are the only columns here read with
                    // GetNullableByte. Widening any of those columns would also mean changing its
                    // getter and the matching DwellRow property.
                    row.NumResd = reader.GetNullableByte(numResdOrdinal);
                    row.NumFamilies = reader.GetNullableByte(numFamiliesOrdinal);
                    row.PlumbingCondCd = reader.GetDefaultableString(plumbingCondCdOrdinal);
                    row.PlumbingLeaksInd = reader.GetDefaultableString(plumbingLeaksIndOrdinal);
                    row.WindSLMFeature = reader.GetDefaultableString(windSLMFeatureOrdinal);
                    row.UnderConstInd = reader.GetDefaultableString(underConstIndOrdinal);
                    row.HillSideInd = reader.GetDefaultableString(hillSideIndOrdinal);
                    row.OtherStructureInd = reader.GetDefaultableString(otherStructureIndOrdinal);
                    row.DwellLocCd = reader.GetDefaultableString(dwellLocCdOrdinal);
                    row.FireDistrict = reader.GetDefaultableString(fireDistrictOrdinal);
                    // FireDistrictCd is read as a decimal, while FireDistrict on the line above is
                    // a string. The two columns are treated independently.
                    row.FireDistrictCd = reader.GetNullableDecimal(fireDistrictCdOrdinal);
                    row.ResidenceCondCd = reader.GetDefaultableString(residenceCondCdOrdinal);
                    row.ULApprovalCls = reader.GetDefaultableString(uLApprovalClsOrdinal);
                    row.RoofCondCd = reader.GetDefaultableString(roofCondCdOrdinal);
                    row.NumPartTimeEmp = reader.GetNullableByte(numPartTimeEmpOrdinal);
                    row.DistMeasureCd = reader.GetDefaultableString(distMeasureCdOrdinal);
                    row.DistTidalWater = reader.GetNullableDecimal(distTidalWaterOrdinal);
                    row.GrossRcptsFarming = reader.GetNullableDecimal(grossRcptsFarmingOrdinal);

                    // Rows are appended in the order the reader returns them. The query has no
                    // ORDER BY, so that order is whatever the server produces.
                    table.Add(row);
                }
            }

            // By this point the reader has been disposed, and the table holds fully materialized
            // rows that no longer depend on the connection.
            return table;
        }
    }
}
