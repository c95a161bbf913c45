/*
 * Loads every XSETCommlVehicle row for one XSET header into a typed table of CommlVehicleRow
 * objects. It follows the same three-step path as the other loaders. First, a parameterized SELECT
 * filtered on XSETHeaderID runs through the supplied CDatabase. Next, each column's ordinal is
 * looked up once. Then each record is copied, field by field, into a new row that is appended to
 * the table. With 79 columns, the main maintenance risk is keeping the SELECT list, the ordinal
 * lookups and the assignments aligned, because every column must appear in all three places.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data.SqlClient;
    using SISNetUtilities;

    /// <summary>
    /// Holds no fields. Everything Load needs is passed in or created inside the call.
    /// </summary>
    public class CommlVehicleLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Produces a table with one CommlVehicleRow per matching record, or an empty table if the
        /// header has no vehicles. The header ID is the only filter, so every vehicle row stored
        /// under that header is returned, whatever its parent or link values.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // Created up front so that an empty result still yields a table rather than null.
            XSetTable<CommlVehicleRow> table = new XSetTable<CommlVehicleRow>();

            // Adding a column takes three edits: append it here, resolve its ordinal below, and
            // assign it on the row. Leaving it out here while keeping its GetOrdinal call makes
            // that lookup throw before any row is read.
            SqlCommand command = new SqlCommand(
                @"SELECT XSetID, ParentXSETID, LinkInd, PKGRefXSETID, FixedId, CompanyVehNo, AgencyVehNo, Make, Model, ModelYr, VehBodyTcd, VIN, RegStateCd, CostNewAmt, StatedAmt, RtgTerritoryCd, NewVehInd, AlteredInd, AlterationAmt, Length, LicensePlateNo, LicensePlateEffDt, LicensePlateExpDt, LocRefId, FullTermAmt, NetChangeAmt, RegVehInd, PrevLocRefId, NumCylinders, Displacement, PurchaseDt, RtClsCd, VehSymbolCd, PhysicalDamageRtClsCd, DrvRefId, GaragingCd, LeasedVehInd, NonOwnedVehInd, AntiTheftDevCd, SeenCarInd, MultiCarDiscCd, DamageabilityCd, BumperDiscCd, VehPerformanceCd, PricingCd, PassiveRestraintCd, DistOWToWork, NumDaysDrvPerWeek, VehUseCd, CarpoolInd, OdometerReading, EstmAnnDist, ExistingUDInd, CommutingDestCd, ResidualMFInd, AlarmSystemCd, ShakerSwitchCd, IgnitionCutOffCd, FuelCutOffCd, HoodLockCd, SteeringLockCd, WindowIDCd, AntiTheftDevCdtPct, AntiLockBrakeCd, AirbagTcd, NumAxles, MaxSpeed, NumYouthfulOperators, TractionControlInd, NumWeeksPerMonth, PrincipalOperatorInd, DayTimeRLInd, VehSalvageTitleNo, EngineTcd, VehInspectionStatusCd, LeasedDt, TaxSurcharge1, TaxSurcharge2, TractionControlDisc
                FROM XSETCommlVehicle
                WHERE XSETHeaderID = @XSETHeaderID");

            // A typed Int parameter bound to xsetHeaderID. The value never becomes part of the SQL
            // text.
            SqlParameter paramXSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            paramXSETHeaderID.Value = xsetHeaderID;

            // Disposing the reader in the using block releases it even when a conversion fails on
            // some row midway through the loop.
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                // Looked up once before the loop. With 79 columns, resolving names per row would
                // repeat 79 schema searches for every vehicle.
                int xsetIDColumnOrdinal = reader.GetOrdinal("XSetID");
                int parentXSETIDColumnOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndColumnOrdinal = reader.GetOrdinal("LinkInd");
                // PKGRefXSETID is read as a nullable integer, like LocRefId, PrevLocRefId and
                // DrvRefId below. A vehicle row can therefore lack any of these references without
                // the read failing.
                int pKGRefXSETIDColumnOrdinal = reader.GetOrdinal("PKGRefXSETID");
                int fixedIdColumnOrdinal = reader.GetOrdinal("FixedId");
                int companyVehNoColumnOrdinal = reader.GetOrdinal("CompanyVehNo");
                int agencyVehNoColumnOrdinal = reader.GetOrdinal("AgencyVehNo");
                int makeColumnOrdinal = reader.GetOrdinal("Make");
                int modelColumnOrdinal = reader.GetOrdinal("Model");
                int modelYrColumnOrdinal = reader.GetOrdinal("ModelYr");
                int vehBodyTcdColumnOrdinal = reader.GetOrdinal("VehBodyTcd");
                int vINColumnOrdinal = reader.GetOrdinal("VIN");
                int regStateCdColumnOrdinal = reader.GetOrdinal("RegStateCd");
                int costNewAmtColumnOrdinal = reader.GetOrdinal("CostNewAmt");
                int statedAmtColumnOrdinal = reader.GetOrdinal("StatedAmt");
                int rtgTerritoryCdColumnOrdinal = reader.GetOrdinal("RtgTerritoryCd");
                int newVehIndColumnOrdinal = reader.GetOrdinal("NewVehInd");
                int alteredIndColumnOrdinal = reader.GetOrdinal("AlteredInd");
                int alterationAmtColumnOrdinal = reader.GetOrdinal("AlterationAmt");
                int lengthColumnOrdinal = reader.GetOrdinal("Length");
                int licensePlateNoColumnOrdinal = reader.GetOrdinal("LicensePlateNo");
                int licensePlateEffDtColumnOrdinal = reader.GetOrdinal("LicensePlateEffDt");
                int licensePlateExpDtColumnOrdinal = reader.GetOrdinal("LicensePlateExpDt");
                int locRefIdColumnOrdinal = reader.GetOrdinal("LocRefId");
                int fullTermAmtColumnOrdinal = reader.GetOrdinal("FullTermAmt");
                int netChangeAmtColumnOrdinal = reader.GetOrdinal("NetChangeAmt");
                int regVehIndColumnOrdinal = reader.GetOrdinal("RegVehInd");
                int prevLocRefIdColumnOrdinal = reader.GetOrdinal("PrevLocRefId");
                int numCylindersColumnOrdinal = reader.GetOrdinal("NumCylinders");
                int displacementColumnOrdinal = reader.GetOrdinal("Displacement");
                int purchaseDtColumnOrdinal = reader.GetOrdinal("PurchaseDt");
                int rtClsCdColumnOrdinal = reader.GetOrdinal("RtClsCd");
                int vehSymbolCdColumnOrdinal = reader.GetOrdinal("VehSymbolCd");
                int physicalDamageRtClsCdColumnOrdinal = reader.GetOrdinal("PhysicalDamageRtClsCd");
                int drvRefIdColumnOrdinal = reader.GetOrdinal("DrvRefId");
                int garagingCdColumnOrdinal = reader.GetOrdinal("GaragingCd");
                int leasedVehIndColumnOrdinal = reader.GetOrdinal("LeasedVehInd");
                int nonOwnedVehIndColumnOrdinal = reader.GetOrdinal("NonOwnedVehInd");
                int antiTheftDevCdColumnOrdinal = reader.GetOrdinal("AntiTheftDevCd");
                int seenCarIndColumnOrdinal = reader.GetOrdinal("SeenCarInd");
                int multiCarDiscCdColumnOrdinal = reader.GetOrdinal("MultiCarDiscCd");
                int damageabilityCdColumnOrdinal = reader.GetOrdinal("DamageabilityCd");
                int bumperDiscCdColumnOrdinal = reader.GetOrdinal("BumperDiscCd");
                int vehPerformanceCdColumnOrdinal = reader.GetOrdinal("VehPerformanceCd");
                int pricingCdColumnOrdinal = reader.GetOrdinal("PricingCd");
                int passiveRestraintCdColumnOrdinal = reader.GetOrdinal("PassiveRestraintCd");
                int distOWToWorkColumnOrdinal = reader.GetOrdinal("DistOWToWork");
                int numDaysDrvPerWeekColumnOrdinal = reader.GetOrdinal("NumDaysDrvPerWeek");
                int vehUseCdColumnOrdinal = reader.GetOrdinal("VehUseCd");
                int carpoolIndColumnOrdinal = reader.GetOrdinal("CarpoolInd");
                int odometerReadingColumnOrdinal = reader.GetOrdinal("OdometerReading");
                int estmAnnDistColumnOrdinal = reader.GetOrdinal("EstmAnnDist");
                int existingUDIndColumnOrdinal = reader.GetOrdinal("ExistingUDInd");
                int commutingDestCdColumnOrdinal = reader.GetOrdinal("CommutingDestCd");
                int residualMFIndColumnOrdinal = reader.GetOrdinal("ResidualMFInd");
                int alarmSystemCdColumnOrdinal = reader.GetOrdinal("AlarmSystemCd");
                int shakerSwitchCdColumnOrdinal = reader.GetOrdinal("ShakerSwitchCd");
                int ignitionCutOffCdColumnOrdinal = reader.GetOrdinal("IgnitionCutOffCd");
                int fuelCutOffCdColumnOrdinal = reader.GetOrdinal("FuelCutOffCd");
                int hoodLockCdColumnOrdinal = reader.GetOrdinal("HoodLockCd");
                int steeringLockCdColumnOrdinal = reader.GetOrdinal("SteeringLockCd");
                int windowIDCdColumnOrdinal = reader.GetOrdinal("WindowIDCd");
                int antiTheftDevCdtPctColumnOrdinal = reader.GetOrdinal("AntiTheftDevCdtPct");
                int antiLockBrakeCdColumnOrdinal = reader.GetOrdinal("AntiLockBrakeCd");
                int airbagTcdColumnOrdinal = reader.GetOrdinal("AirbagTcd");
                int numAxlesColumnOrdinal = reader.GetOrdinal("NumAxles");
                int maxSpeedColumnOrdinal = reader.GetOrdinal("MaxSpeed");
                int numYouthfulOperatorsColumnOrdinal = reader.GetOrdinal("NumYouthfulOperators");
                int tractionControlIndColumnOrdinal = reader.GetOrdinal("TractionControlInd");
                int numWeeksPerMonthColumnOrdinal = reader.GetOrdinal("NumWeeksPerMonth");
                int principalOperatorIndColumnOrdinal = reader.GetOrdinal("PrincipalOperatorInd");
                int dayTimeRLIndColumnOrdinal = reader.GetOrdinal("DayTimeRLInd");
                int vehSalvageTitleNoColumnOrdinal = reader.GetOrdinal("VehSalvageTitleNo");
                int engineTcdColumnOrdinal = reader.GetOrdinal("EngineTcd");
                int vehInspectionStatusCdColumnOrdinal = reader.GetOrdinal("VehInspectionStatusCd");
                int leasedDtColumnOrdinal = reader.GetOrdinal("LeasedDt");
                int taxSurcharge1ColumnOrdinal = reader.GetOrdinal("TaxSurcharge1");
                int taxSurcharge2ColumnOrdinal = reader.GetOrdinal("TaxSurcharge2");
                int tractionControlDiscColumnOrdinal = reader.GetOrdinal("TractionControlDisc");

                // Each pass builds one row. Order follows the reader, because the query has no
                // ORDER BY.
                while (reader.Read())
                {
                    CommlVehicleRow row = new CommlVehicleRow();
                    // XSetID uses the plain GetInt32, so it is the one column expected never to be
                    // NULL. With standard ADO.NET readers, a NULL here throws and aborts the whole
                    // load.
                    row.XSetID = reader.GetInt32(xsetIDColumnOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDColumnOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndColumnOrdinal);
                    row.PKGRefXSETID = reader.GetNullableInt32(pKGRefXSETIDColumnOrdinal);
                    // FixedId goes through the string getter, while CompanyVehNo and AgencyVehNo
                    // below use the integer one. Each getter follows the column's stored type, not
                    // the similarity of the names.
                    row.FixedId = reader.GetDefaultableString(fixedIdColumnOrdinal);
                    row.CompanyVehNo = reader.GetNullableInt32(companyVehNoColumnOrdinal);
                    row.AgencyVehNo = reader.GetNullableInt32(agencyVehNoColumnOrdinal);
                    row.Make = reader.GetDefaultableString(makeColumnOrdinal);
                    row.Model = reader.GetDefaultableString(modelColumnOrdinal);
                    // ModelYr is read as a nullable Int32 rather than as a date or a string.
                    row.ModelYr = reader.GetNullableInt32(modelYrColumnOrdinal);
                    row.VehBodyTcd = reader.GetDefaultableString(vehBodyTcdColumnOrdinal);
                    row.VIN = reader.GetDefaultableString(vINColumnOrdinal);
                    row.RegStateCd = reader.GetDefaultableString(regStateCdColumnOrdinal);
                    // Money columns such as CostNewAmt, StatedAmt, AlterationAmt, FullTermAmt and
                    // NetChangeAmt use the decimal getter. Decimal keeps cents exact where a
                    // floating-point type would round them.
                    row.CostNewAmt = reader.GetNullableDecimal(costNewAmtColumnOrdinal);
                    row.StatedAmt = reader.GetNullableDecimal(statedAmtColumnOrdinal);
                    row.RtgTerritoryCd = reader.GetDefaultableString(rtgTerritoryCdColumnOrdinal);
                    row.NewVehInd = reader.GetDefaultableString(newVehIndColumnOrdinal);
                    row.AlteredInd = reader.GetDefaultableString(alteredIndColumnOrdinal);
                    row.AlterationAmt = reader.GetNullableDecimal(alterationAmtColumnOrdinal);
                    // Length is also read as a decimal, so fractional lengths survive, unlike the
                    // whole-number counts further down.
                    row.Length = reader.GetNullableDecimal(lengthColumnOrdinal);
                    row.LicensePlateNo = reader.GetDefaultableString(licensePlateNoColumnOrdinal);
                    // The license plate dates, PurchaseDt and LeasedDt all use the nullable
                    // DateTime getter. No date in this row is read with a non-nullable call.
                    row.LicensePlateEffDt = reader.GetNullableDateTime(licensePlateEffDtColumnOrdinal);
                    row.LicensePlateExpDt = reader.GetNullableDateTime(licensePlateExpDtColumnOrdinal);
                    row.LocRefId = reader.GetNullableInt32(locRefIdColumnOrdinal);
                    row.FullTermAmt = reader.GetNullableDecimal(fullTermAmtColumnOrdinal);
                    row.NetChangeAmt = reader.GetNullableDecimal(netChangeAmtColumnOrdinal);
                    row.RegVehInd = reader.GetDefaultableString(regVehIndColumnOrdinal);
                    row.PrevLocRefId = reader.GetNullableInt32(prevLocRefIdColumnOrdinal);
                    // NumCylinders is read as a byte, as are DistOWToWork, NumDaysDrvPerWeek,
                    // NumAxles, MaxSpeed, NumYouthfulOperators and NumWeeksPerMonth. Each of them
                    // can hold only 0 through 255. Widening any of them means changing the getter
                    // and the row property together.
                    row.NumCylinders = reader.GetNullableByte(numCylindersColumnOrdinal);
                    // Displacement, by contrast, uses the Int32 getter, so it is not bound by the
                    // byte range of the cylinder count above it.
                    row.Displacement = reader.GetNullableInt32(displacementColumnOrdinal);
                    row.PurchaseDt = reader.GetNullableDateTime(purchaseDtColumnOrdinal);
                    row.RtClsCd = reader.GetDefaultableString(rtClsCdColumnOrdinal);
                    row.VehSymbolCd = reader.GetDefaultableString(vehSymbolCdColumnOrdinal);
                    row.PhysicalDamageRtClsCd = reader.GetDefaultableString(physicalDamageRtClsCdColumnOrdinal);
                    row.DrvRefId = reader.GetNullableInt32(drvRefIdColumnOrdinal);
                    row.GaragingCd = reader.GetDefaultableString(garagingCdColumnOrdinal);
                    // Indicator columns such as LeasedVehInd and NonOwnedVehInd are strings, not
                    // booleans, and reach the row as text.
                    row.LeasedVehInd = reader.GetDefaultableString(leasedVehIndColumnOrdinal);
                    row.NonOwnedVehInd = reader.GetDefaultableString(nonOwnedVehIndColumnOrdinal);
                    row.AntiTheftDevCd = reader.GetDefaultableString(antiTheftDevCdColumnOrdinal);
                    row.SeenCarInd = reader.GetDefaultableString(seenCarIndColumnOrdinal);
                    row.MultiCarDiscCd = reader.GetDefaultableString(multiCarDiscCdColumnOrdinal);
                    row.DamageabilityCd = reader.GetDefaultableString(damageabilityCdColumnOrdinal);
                    row.BumperDiscCd = reader.GetDefaultableString(bumperDiscCdColumnOrdinal);
                    row.VehPerformanceCd = reader.GetDefaultableString(vehPerformanceCdColumnOrdinal);
                    row.PricingCd = reader.GetDefaultableString(pricingCdColumnOrdinal);
                    row.PassiveRestraintCd = reader.GetDefaultableString(passiveRestraintCdColumnOrdinal);
                    row.DistOWToWork = reader.GetNullableByte(distOWToWorkColumnOrdinal);
                    row.NumDaysDrvPerWeek = reader.GetNullableByte(numDaysDrvPerWeekColumnOrdinal);
                    row.VehUseCd = reader.GetDefaultableString(vehUseCdColumnOrdinal);
                    row.CarpoolInd = reader.GetDefaultableString(carpoolIndColumnOrdinal);
                    // OdometerReading and EstmAnnDist use the Int32 getter, which gives them a
                    // ceiling of 2,147,483,647, far above the byte columns around them.
                    row.OdometerReading = reader.GetNullableInt32(odometerReadingColumnOrdinal);
                    row.EstmAnnDist = reader.GetNullableInt32(estmAnnDistColumnOrdinal);
                    row.ExistingUDInd = reader.GetDefaultableString(existingUDIndColumnOrdinal);
                    row.CommutingDestCd = reader.GetDefaultableString(commutingDestCdColumnOrdinal);
                    row.ResidualMFInd = reader.GetDefaultableString(residualMFIndColumnOrdinal);
                    row.AlarmSystemCd = reader.GetDefaultableString(alarmSystemCdColumnOrdinal);
                    row.ShakerSwitchCd = reader.GetDefaultableString(shakerSwitchCdColumnOrdinal);
                    row.IgnitionCutOffCd = reader.GetDefaultableString(ignitionCutOffCdColumnOrdinal);
                    row.FuelCutOffCd = reader.GetDefaultableString(fuelCutOffCdColumnOrdinal);
                    row.HoodLockCd = reader.GetDefaultableString(hoodLockCdColumnOrdinal);
                    row.SteeringLockCd = reader.GetDefaultableString(steeringLockCdColumnOrdinal);
                    row.WindowIDCd = reader.GetDefaultableString(windowIDCdColumnOrdinal);
                    // AntiTheftDevCdtPct is read as a decimal, while the neighbouring anti-theft
                    // columns are all string codes. Among them, only this one carries a numeric
                    // value.
                    row.AntiTheftDevCdtPct = reader.GetNullableDecimal(antiTheftDevCdtPctColumnOrdinal);
                    row.AntiLockBrakeCd = reader.GetDefaultableString(antiLockBrakeCdColumnOrdinal);
                    row.AirbagTcd = reader.GetDefaultableString(airbagTcdColumnOrdinal);
                    row.NumAxles = reader.GetNullableByte(numAxlesColumnOrdinal);
                    row.MaxSpeed = reader.GetNullableByte(maxSpeedColumnOrdinal);
                    row.NumYouthfulOperators = reader.GetNullableByte(numYouthfulOperatorsColumnOrdinal);
                    row.TractionControlInd = reader.GetDefaultableString(tractionControlIndColumnOrdinal);
                    row.NumWeeksPerMonth = reader.GetNullableByte(numWeeksPerMonthColumnOrdinal);
                    row.PrincipalOperatorInd = reader.GetDefaultableString(principalOperatorIndColumnOrdinal);
                    row.DayTimeRLInd = reader.GetDefaultableString(dayTimeRLIndColumnOrdinal);
                    row.VehSalvageTitleNo = reader.GetDefaultableString(vehSalvageTitleNoColumnOrdinal);
                    row.EngineTcd = reader.GetDefaultableString(engineTcdColumnOrdinal);
                    row.VehInspectionStatusCd = reader.GetDefaultableString(vehInspectionStatusCdColumnOrdinal);
                    row.LeasedDt = reader.GetNullableDateTime(leasedDtColumnOrdinal);
                    // TaxSurcharge1, TaxSurcharge2 and TractionControlDisc are whole-number Int32
                    // values, unlike the decimal amount columns above, so they carry no fractional
                    // part.
                    row.TaxSurcharge1 = reader.GetNullableInt32(taxSurcharge1ColumnOrdinal);
                    row.TaxSurcharge2 = reader.GetNullableInt32(taxSurcharge2ColumnOrdinal);
                    row.TractionControlDisc = reader.GetNullableInt32(tractionControlDiscColumnOrdinal);
                    // Added only once every field is assigned. A getter that throws stops the
                    // loop, and the rows already added are lost with the table, because Load never
                    // returns it.
                    table.Add(row);
                }
            }

            // Reached only after the using block has closed the reader.
            return table;

        }
    }
}
