/*
 * Holds one vehicle record for serialization: identification, registration, cost and valuation
 * amounts, rating and symbol codes, anti-theft and safety codes, usage figures and tax surcharges.
 * Each is a DataMember named after its property. The class has no behaviour and only fixes the
 * serialized shape, so adding, renaming or retyping a member changes what DataContractSerializer
 * writes and accepts. LocRefId, PrevLocRefId and DrvRefId are plain nullable ints, and this type
 * checks nothing about them.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlVehicleRow
  {
    /// <summary>
    /// The only member that cannot be null, so an unassigned row serializes 0.
    /// </summary>
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public int? CompanyVehNo { get; set; }
    [DataMember] public int? AgencyVehNo { get; set; }
    [DataMember] public string Make { get; set; }
    [DataMember] public string Model { get; set; }
    [DataMember] public int? ModelYr { get; set; }
    [DataMember] public string VehBodyTcd { get; set; }
    /// <summary>
    /// VIN is an unchecked string; this type enforces no length or character rules on it.
    /// </summary>
    [DataMember] public string VIN { get; set; }
    [DataMember] public string RegStateCd { get; set; }
    [DataMember] public decimal? CostNewAmt { get; set; }
    [DataMember] public decimal? StatedAmt { get; set; }
    [DataMember] public string RtgTerritoryCd { get; set; }
    [DataMember] public string NewVehInd { get; set; }
    [DataMember] public string AlteredInd { get; set; }
    [DataMember] public decimal? AlterationAmt { get; set; }
    /// <summary>
    /// Length is decimal?, so fractional lengths are kept exactly.
    /// </summary>
    [DataMember] public decimal? Length { get; set; }
    [DataMember] public string LicensePlateNo { get; set; }
    [DataMember] public DateTime? LicensePlateEffDt { get; set; }
    [DataMember] public DateTime? LicensePlateExpDt { get; set; }
    [DataMember] public int? LocRefId { get; set; }
    /// <summary>
    /// The full-term and net-change amounts are independent decimal? values; nothing here derives
    /// one from the other.
    /// </summary>
    [DataMember] public decimal? FullTermAmt { get; set; }
    [DataMember] public decimal? NetChangeAmt { get; set; }
    [DataMember] public string RegVehInd { get; set; }
    [DataMember] public int? PrevLocRefId { get; set; }
    /// <summary>
    /// The byte? members NumCylinders, DistOWToWork, NumDaysDrvPerWeek, NumAxles, MaxSpeed,
    /// NumYouthfulOperators and NumWeeksPerMonth accept only 0 to 255; for example, a MaxSpeed of
    /// 300 cannot be stored.
    /// </summary>
    [DataMember] public byte? NumCylinders { get; set; }
    [DataMember] public int? Displacement { get; set; }
    [DataMember] public DateTime? PurchaseDt { get; set; }
    [DataMember] public string RtClsCd { get; set; }
    [DataMember] public string VehSymbolCd { get; set; }
    [DataMember] public string PhysicalDamageRtClsCd { get; set; }
    [DataMember] public int? DrvRefId { get; set; }
    [DataMember] public string GaragingCd { get; set; }
    [DataMember] public string LeasedVehInd { get; set; }
    [DataMember] public string NonOwnedVehInd { get; set; }
    [DataMember] public string AntiTheftDevCd { get; set; }
    [DataMember] public string SeenCarInd { get; set; }
    [DataMember] public string MultiCarDiscCd { get; set; }
    [DataMember] public string DamageabilityCd { get; set; }
    [DataMember] public string BumperDiscCd { get; set; }
    [DataMember] public string VehPerformanceCd { get; set; }
    [DataMember] public string PricingCd { get; set; }
    [DataMember] public string PassiveRestraintCd { get; set; }
    [DataMember] public byte? DistOWToWork { get; set; }
    [DataMember] public byte? NumDaysDrvPerWeek { get; set; }
    [DataMember] public string VehUseCd { get; set; }
    [DataMember] public string CarpoolInd { get; set; }
    /// <summary>
    /// OdometerReading and EstmAnnDist are int?, so they are capped at 2,147,483,647.
    /// </summary>
    [DataMember] public int? OdometerReading { get; set; }
    [DataMember] public int? EstmAnnDist { get; set; }
    [DataMember] public string ExistingUDInd { get; set; }
    [DataMember] public string CommutingDestCd { get; set; }
    [DataMember] public string ResidualMFInd { get; set; }
    [DataMember] public string AlarmSystemCd { get; set; }
    [DataMember] public string ShakerSwitchCd { get; set; }
    [DataMember] public string IgnitionCutOffCd { get; set; }
    [DataMember] public string FuelCutOffCd { get; set; }
    [DataMember] public string HoodLockCd { get; set; }
    [DataMember] public string SteeringLockCd { get; set; }
    [DataMember] public string WindowIDCd { get; set; }
    /// <summary>
    /// This percentage is stored as decimal?, and this type does not fix whether ten percent is
    /// written as 10 or 0.10.
    /// </summary>
    [DataMember] public decimal? AntiTheftDevCdtPct { get; set; }
    [DataMember] public string AntiLockBrakeCd { get; set; }
    [DataMember] public string AirbagTcd { get; set; }
    [DataMember] public byte? NumAxles { get; set; }
    [DataMember] public byte? MaxSpeed { get; set; }
    [DataMember] public byte? NumYouthfulOperators { get; set; }
    [DataMember] public string TractionControlInd { get; set; }
    [DataMember] public byte? NumWeeksPerMonth { get; set; }
    [DataMember] public string PrincipalOperatorInd { get; set; }
    [DataMember] public string DayTimeRLInd { get; set; }
    [DataMember] public string VehSalvageTitleNo { get; set; }
    [DataMember] public string EngineTcd { get; set; }
    [DataMember] public string VehInspectionStatusCd { get; set; }
    [DataMember] public DateTime? LeasedDt { get; set; }
    /// <summary>
    /// The tax surcharges and the traction control discount are int?, so they hold whole units
    /// only.
    /// </summary>
    [DataMember] public int? TaxSurcharge1 { get; set; }
    [DataMember] public int? TaxSurcharge2 { get; set; }
    [DataMember] public int? TractionControlDisc { get; set; }
  }
}
