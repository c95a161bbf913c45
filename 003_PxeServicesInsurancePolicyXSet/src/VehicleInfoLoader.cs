/*
 * Loads the vehicle records for one XSET header. A single parameterized SELECT over
 * XSETVehicleInfo runs through CDatabase, and the ordinal of each of its 83 columns is resolved
 * once. Every record is then copied into a new VehicleInfoRow that is appended to an XSetTable.
 * The column list in the SQL, the ordinal block and the assignment block must stay in step: a name
 * in one that is absent from another either fails GetOrdinal or leaves a row property unset. The
 * filled table is returned as XSetTableBase.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class VehicleInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<VehicleInfoRow>();

            // Columns are named explicitly, and the reads below go by name through GetOrdinal.
            // Reordering this list is therefore harmless, but renaming or dropping a column is
            // not. There is no ORDER BY, so rows arrive in whatever order the server returns them.
            const string sql = @"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, FixedId, CompanyVehNo, AgencyVehNo, Make, Model, ModelYr, VehBodyTcd, VIN, RegStateCd, CostNewAmt, RtgTerritoryCd, NewVehInd, AlteredInd, AlterationAmt, Length, LicensePlateNo, LicensePlateEffDt, LicensePlateExpDt, LocRefId, FullTermAmt, NetChangeAmt, RegVehInd, PrevLocRefId, NumCylinders, Displacement, PurchaseDt, RtClsCd, VehSymbolCd, PhysicalDamageRtClsCd, DrvRefId, GaragingCd, LeasedVehInd, NonOwnedVehInd, AntiTheftDevCd, SeenCarInd, MultiCarDiscCd, DamageabilityCd, BumperDiscCd, VehPerformanceCd, PricingCd, PassiveRestraintCd, DistOWToWork, NumDaysDrvPerWeek, VehUseCd, CarpoolInd, OdometerReading, EstmAnnDist, ExistingUDInd, CommutingDestCd, ResidualMFInd, AlarmSystemCd, ShakerSwitchCd, IgnitionCutOffCd, FuelCutOffCd, HoodLockCd, SteeringLockCd, WindowIdCd, AntiTheftDevCdtPct, AntiLockBrakeCd, AirbagTcd, NumAxles, MaxSpeed, NumYouthfulOperators, TractionControlInd, NumWeeksPerMonth, PrincipalOperatorInd, DayTimeRLInd, VehSalvageTitleNo, EngineTcd, VehInspectionStatusCd, LeasedDt, TaxSurcharge1, TaxSurcharge2, TractionControlDisc, StatedAmt, GrossVehWeight, VehRecoverySysInd, FinalPymtDt, PriorCompanyName
                FROM XSETVehicleInfo
                WHERE XSETHeaderID = @XSETHeaderID";

            // The command has no connection of its own. It is handed to CDatabase.ExecuteReader
            // below to run.
            SqlCommand cmd = new SqlCommand(sql);
            // Binding the header ID as an SqlDbType.Int parameter keeps the SQL text fixed. For
            // header 1234, the query returns only rows whose XSETHeaderID equals 1234.
            SqlParameter parameter = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameter.Value = xsetHeaderID;

            // The using block disposes the reader when loading finishes or when any read or
            // assignment below throws.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Ordinals are resolved before the loop, so the 83 name lookups happen once per
                // call rather than once per row. A name that matches no returned column makes
                // GetOrdinal throw before any row is built.
                int idxXSetID = reader.GetOrdinal("XSetID");
                int idxRefXSETID = reader.GetOrdinal("RefXSETID");
                int idxLinkInd = reader.GetOrdinal("LinkInd");
                // Besides RefXSETID, the vehicle row carries a second reference column,
                // PKGRefXSETID. It is read the same way, with the nullable integer helper.
                int idxPKGRefXSETID = reader.GetOrdinal("PKGRefXSETID");
                int idxFixedId = reader.GetOrdinal("FixedId");
                int idxCompanyVehNo = reader.GetOrdinal("CompanyVehNo");
                int idxAgencyVehNo = reader.GetOrdinal("AgencyVehNo");
                int idxMake = reader.GetOrdinal("Make");
                int idxModel = reader.GetOrdinal("Model");
                int idxModelYr = reader.GetOrdinal("ModelYr");
                int idxVehBodyTcd = reader.GetOrdinal("VehBodyTcd");
                int idxVIN = reader.GetOrdinal("VIN");
                int idxRegStateCd = reader.GetOrdinal("RegStateCd");
                int idxCostNewAmt = reader.GetOrdinal("CostNewAmt");
                int idxRtgTerritoryCd = reader.GetOrdinal("RtgTerritoryCd");
                int idxNewVehInd = reader.GetOrdinal("NewVehInd");
                int idxAlteredInd = reader.GetOrdinal("AlteredInd");
                int idxAlterationAmt = reader.GetOrdinal("AlterationAmt");
                int idxLength = reader.GetOrdinal("Length");
                int idxLicensePlateNo = reader.GetOrdinal("LicensePlateNo");
                int idxLicensePlateEffDt = reader.GetOrdinal("LicensePlateEffDt");
                int idxLicensePlateExpDt = reader.GetOrdinal("LicensePlateExpDt");
                int idxLocRefId = reader.GetOrdinal("LocRefId");
                int idxFullTermAmt = reader.GetOrdinal("FullTermAmt");
                int idxNetChangeAmt = reader.GetOrdinal("NetChangeAmt");
                int idxRegVehInd = reader.GetOrdinal("RegVehInd");
                int idxPrevLocRefId = reader.GetOrdinal("PrevLocRefId");
                int idxNumCylinders = reader.GetOrdinal("NumCylinders");
                int idxDisplacement = reader.GetOrdinal("Displacement");
                int idxPurchaseDt = reader.GetOrdinal("PurchaseDt");
                int idxRtClsCd = reader.GetOrdinal("RtClsCd");
                int idxVehSymbolCd = reader.GetOrdinal("VehSymbolCd");
                int idxPhysicalDamageRtClsCd = reader.GetOrdinal("PhysicalDamageRtClsCd");
                int idxDrvRefId = reader.GetOrdinal("DrvRefId");
                int idxGaragingCd = reader.GetOrdinal("GaragingCd");
                int idxLeasedVehInd = reader.GetOrdinal("LeasedVehInd");
                int idxNonOwnedVehInd = reader.GetOrdinal("NonOwnedVehInd");
                int idxAntiTheftDevCd = reader.GetOrdinal("AntiTheftDevCd");
                int idxSeenCarInd = reader.GetOrdinal("SeenCarInd");
                int idxMultiCarDiscCd = reader.GetOrdinal("MultiCarDiscCd");
                int idxDamageabilityCd = reader.GetOrdinal("DamageabilityCd");
                int idxBumperDiscCd = reader.GetOrdinal("BumperDiscCd");
                int idxVehPerformanceCd = reader.GetOrdinal("VehPerformanceCd");
                int idxPricingCd = reader.GetOrdinal("PricingCd");
                int idxPassiveRestraintCd = reader.GetOrdinal("PassiveRestraintCd");
                int idxDistOWToWork = reader.GetOrdinal("DistOWToWork");
                int idxNumDaysDrvPerWeek = reader.GetOrdinal("NumDaysDrvPerWeek");
                int idxVehUseCd = reader.GetOrdinal("VehUseCd");
                int idxCarpoolInd = reader.GetOrdinal("CarpoolInd");
                int idxOdometerReading = reader.GetOrdinal("OdometerReading");
                int idxEstmAnnDist = reader.GetOrdinal("EstmAnnDist");
                int idxExistingUDInd = reader.GetOrdinal("ExistingUDInd");
                int idxCommutingDestCd = reader.GetOrdinal("CommutingDestCd");
                int idxResidualMFInd = reader.GetOrdinal("ResidualMFInd");
                int idxAlarmSystemCd = reader.GetOrdinal("AlarmSystemCd");
                int idxShakerSwitchCd = reader.GetOrdinal("ShakerSwitchCd");
                int idxIgnitionCutOffCd = reader.GetOrdinal("IgnitionCutOffCd");
                int idxFuelCutOffCd = reader.GetOrdinal("FuelCutOffCd");
                int idxHoodLockCd = reader.GetOrdinal("HoodLockCd");
                int idxSteeringLockCd = reader.GetOrdinal("SteeringLockCd");
                int idxWindowIdCd = reader.GetOrdinal("WindowIdCd");
                // AntiTheftDevCdtPct is spelled here exactly as in the SELECT list and the row
                // property. All three must keep the same spelling for the lookup and assignment to
                // line up.
                int idxAntiTheftDevCdtPct = reader.GetOrdinal("AntiTheftDevCdtPct");
                int idxAntiLockBrakeCd = reader.GetOrdinal("AntiLockBrakeCd");
                int idxAirbagTcd = reader.GetOrdinal("AirbagTcd");
                int idxNumAxles = reader.GetOrdinal("NumAxles");
                int idxMaxSpeed = reader.GetOrdinal("MaxSpeed");
                int idxNumYouthfulOperators = reader.GetOrdinal("NumYouthfulOperators");
                int idxTractionControlInd = reader.GetOrdinal("TractionControlInd");
                int idxNumWeeksPerMonth = reader.GetOrdinal("NumWeeksPerMonth");
                int idxPrincipalOperatorInd = reader.GetOrdinal("PrincipalOperatorInd");
                int idxDayTimeRLInd = reader.GetOrdinal("DayTimeRLInd");
                int idxVehSalvageTitleNo = reader.GetOrdinal("VehSalvageTitleNo");
                int idxEngineTcd = reader.GetOrdinal("EngineTcd");
                int idxVehInspectionStatusCd = reader.GetOrdinal("VehInspectionStatusCd");
                int idxLeasedDt = reader.GetOrdinal("LeasedDt");
                int idxTaxSurcharge1 = reader.GetOrdinal("TaxSurcharge1");
                int idxTaxSurcharge2 = reader.GetOrdinal("TaxSurcharge2");
                int idxTractionControlDisc = reader.GetOrdinal("TractionControlDisc");
                int idxStatedAmt = reader.GetOrdinal("StatedAmt");
                int idxGrossVehWeight = reader.GetOrdinal("GrossVehWeight");
                int idxVehRecoverySysInd = reader.GetOrdinal("VehRecoverySysInd");
                int idxFinalPymtDt = reader.GetOrdinal("FinalPymtDt");
                int idxPriorCompanyName = reader.GetOrdinal("PriorCompanyName");

                // Each Read advances one record. When the header has no vehicles, the loop body
                // never runs and an empty table is returned.
                while (reader.Read())
                {
                    // Every property is set from the current record before the row is added, in
                    // the same order as the SELECT list.
                    var row = new VehicleInfoRow();
                    // XSetID alone is read with the plain GetInt32, so a NULL there throws instead
                    // of being carried through. Every other column goes through a nullable or
                    // defaultable helper.
                    row.XSetID = reader.GetInt32(idxXSetID);
                    row.RefXSETID = reader.GetNullableInt32(idxRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(idxLinkInd);
                    row.PKGRefXSETID = reader.GetNullableInt32(idxPKGRefXSETID);
                    // FixedId is read as a string, while CompanyVehNo and AgencyVehNo just below
                    // are read as integers.
                    row.FixedId = reader.GetDefaultableString(idxFixedId);
                    row.CompanyVehNo = reader.GetNullableInt32(idxCompanyVehNo);
                    row.AgencyVehNo = reader.GetNullableInt32(idxAgencyVehNo);
                    row.Make = reader.GetDefaultableString(idxMake);
                    row.Model = reader.GetDefaultableString(idxModel);
                    row.ModelYr = reader.GetNullableInt32(idxModelYr);
                    row.VehBodyTcd = reader.GetDefaultableString(idxVehBodyTcd);
                    row.VIN = reader.GetDefaultableString(idxVIN);
                    row.RegStateCd = reader.GetDefaultableString(idxRegStateCd);
                    // CostNewAmt, AlterationAmt and Length use the decimal helper. A helper's
                    // return type has to be assignable to its row property, so changing a
                    // property's type means changing the helper here too.
                    row.CostNewAmt = reader.GetNullableDecimal(idxCostNewAmt);
                    row.RtgTerritoryCd = reader.GetDefaultableString(idxRtgTerritoryCd);
                    // Indicator columns such as NewVehInd and AlteredInd are read as strings, not
                    // booleans.
                    row.NewVehInd = reader.GetDefaultableString(idxNewVehInd);
                    row.AlteredInd = reader.GetDefaultableString(idxAlteredInd);
                    row.AlterationAmt = reader.GetNullableDecimal(idxAlterationAmt);
                    row.Length = reader.GetNullableDecimal(idxLength);
                    row.LicensePlateNo = reader.GetDefaultableString(idxLicensePlateNo);
                    // Both license plate dates are read as nullable DateTime values. Nothing here
                    // checks that the effective date comes before the expiry date.
                    row.LicensePlateEffDt = reader.GetNullableDateTime(idxLicensePlateEffDt);
                    row.LicensePlateExpDt = reader.GetNullableDateTime(idxLicensePlateExpDt);
                    // LocRefId, PrevLocRefId and DrvRefId are stored as plain integers. This
                    // loader does not resolve them to other records.
                    row.LocRefId = reader.GetNullableInt32(idxLocRefId);
                    row.FullTermAmt = reader.GetNullableDecimal(idxFullTermAmt);
                    row.NetChangeAmt = reader.GetNullableDecimal(idxNetChangeAmt);
                    row.RegVehInd = reader.GetDefaultableString(idxRegVehInd);
                    row.PrevLocRefId = reader.GetNullableInt32(idxPrevLocRefId);
                    // NumCylinders is read with the byte helper, as are NumDaysDrvPerWeek,
                    // NumAxles, MaxSpeed, NumYouthfulOperators and NumWeeksPerMonth below.
                    // Displacement, on the next line, goes through the Int32 helper instead.
                    row.NumCylinders = reader.GetNullableByte(idxNumCylinders);
                    row.Displacement = reader.GetNullableInt32(idxDisplacement);
                    row.PurchaseDt = reader.GetNullableDateTime(idxPurchaseDt);
                    row.RtClsCd = reader.GetDefaultableString(idxRtClsCd);
                    row.VehSymbolCd = reader.GetDefaultableString(idxVehSymbolCd);
                    row.PhysicalDamageRtClsCd = reader.GetDefaultableString(idxPhysicalDamageRtClsCd);
                    row.DrvRefId = reader.GetNullableInt32(idxDrvRefId);
                    row.GaragingCd = reader.GetDefaultableString(idxGaragingCd);
                    row.LeasedVehInd = reader.GetDefaultableString(idxLeasedVehInd);
                    row.NonOwnedVehInd = reader.GetDefaultableString(idxNonOwnedVehInd);
                    row.AntiTheftDevCd = reader.GetDefaultableString(idxAntiTheftDevCd);
                    row.SeenCarInd = reader.GetDefaultableString(idxSeenCarInd);
                    row.MultiCarDiscCd = reader.GetDefaultableString(idxMultiCarDiscCd);
                    row.DamageabilityCd = reader.GetDefaultableString(idxDamageabilityCd);
                    row.BumperDiscCd = reader.GetDefaultableString(idxBumperDiscCd);
                    row.VehPerformanceCd = reader.GetDefaultableString(idxVehPerformanceCd);
                    row.PricingCd = reader.GetDefaultableString(idxPricingCd);
                    row.PassiveRestraintCd = reader.GetDefaultableString(idxPassiveRestraintCd);
                    // DistOWToWork is the only vehicle column read with the Int16 helper.
                    row.DistOWToWork = reader.GetNullableInt16(idxDistOWToWork);
                    row.NumDaysDrvPerWeek = reader.GetNullableByte(idxNumDaysDrvPerWeek);
                    row.VehUseCd = reader.GetDefaultableString(idxVehUseCd);
                    row.CarpoolInd = reader.GetDefaultableString(idxCarpoolInd);
                    row.OdometerReading = reader.GetNullableInt32(idxOdometerReading);
                    row.EstmAnnDist = reader.GetNullableInt32(idxEstmAnnDist);
                    row.ExistingUDInd = reader.GetDefaultableString(idxExistingUDInd);
                    row.CommutingDestCd = reader.GetDefaultableString(idxCommutingDestCd);
                    row.ResidualMFInd = reader.GetDefaultableString(idxResidualMFInd);
                    row.AlarmSystemCd = reader.GetDefaultableString(idxAlarmSystemCd);
                    row.ShakerSwitchCd = reader.GetDefaultableString(idxShakerSwitchCd);
                    row.IgnitionCutOffCd = reader.GetDefaultableString(idxIgnitionCutOffCd);
                    row.FuelCutOffCd = reader.GetDefaultableString(idxFuelCutOffCd);
                    row.HoodLockCd = reader.GetDefaultableString(idxHoodLockCd);
                    row.SteeringLockCd = reader.GetDefaultableString(idxSteeringLockCd);
                    row.WindowIdCd = reader.GetDefaultableString(idxWindowIdCd);
                    // AntiTheftDevCdtPct is read as a decimal, though it sits among the
                    // security-device codes that are read as strings.
                    row.AntiTheftDevCdtPct = reader.GetNullableDecimal(idxAntiTheftDevCdtPct);
                    row.AntiLockBrakeCd = reader.GetDefaultableString(idxAntiLockBrakeCd);
                    row.AirbagTcd = reader.GetDefaultableString(idxAirbagTcd);
                    row.NumAxles = reader.GetNullableByte(idxNumAxles);
                    row.MaxSpeed = reader.GetNullableByte(idxMaxSpeed);
                    row.NumYouthfulOperators = reader.GetNullableByte(idxNumYouthfulOperators);
                    row.TractionControlInd = reader.GetDefaultableString(idxTractionControlInd);
                    row.NumWeeksPerMonth = reader.GetNullableByte(idxNumWeeksPerMonth);
                    row.PrincipalOperatorInd = reader.GetDefaultableString(idxPrincipalOperatorInd);
                    row.DayTimeRLInd = reader.GetDefaultableString(idxDayTimeRLInd);
                    row.VehSalvageTitleNo = reader.GetDefaultableString(idxVehSalvageTitleNo);
                    row.EngineTcd = reader.GetDefaultableString(idxEngineTcd);
                    row.VehInspectionStatusCd = reader.GetDefaultableString(idxVehInspectionStatusCd);
                    row.LeasedDt = reader.GetNullableDateTime(idxLeasedDt);
                    // The two surcharge columns are decimals. TractionControlDisc, two lines down,
                    // is read as an integer, and TractionControlInd above as a string.
                    row.TaxSurcharge1 = reader.GetNullableDecimal(idxTaxSurcharge1);
                    row.TaxSurcharge2 = reader.GetNullableDecimal(idxTaxSurcharge2);
                    row.TractionControlDisc = reader.GetNullableInt32(idxTractionControlDisc);
                    row.StatedAmt = reader.GetNullableDecimal(idxStatedAmt);
                    row.GrossVehWeight = reader.GetNullableDecimal(idxGrossVehWeight);
                    row.VehRecoverySysInd = reader.GetDefaultableString(idxVehRecoverySysInd);
                    // FinalPymtDt is one of five nullable DateTime columns here, with PurchaseDt,
                    // LeasedDt and the two license plate dates.
                    row.FinalPymtDt = reader.GetNullableDateTime(idxFinalPymtDt);
                    row.PriorCompanyName = reader.GetDefaultableString(idxPriorCompanyName);

                    // The row is added only after all 83 assignments succeed. A failing read
                    // leaves the partly filled row out of the table, and the exception ends the
                    // whole load.
                    table.Add(row);
                }
            }

            // The table is returned typed as XSetTableBase, the type the overridden Load declares.
            return table;
        }
    }
}
