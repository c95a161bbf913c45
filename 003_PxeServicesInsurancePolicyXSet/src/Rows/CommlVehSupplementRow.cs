/*
 * Holds supplementary vehicle data as a flat data contract: lease and finance amounts, zone and
 * class codes, rating factors and use codes. Each property is a DataMember serialized under its
 * exact name. Apart from XSetID, each value-type member is nullable, so an absent value
 * round-trips as null rather than 0.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlVehSupplementRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public decimal? AnnLeaseRcptAmt { get; set; }
    [DataMember] public decimal? PresentValAmt { get; set; }
    [DataMember] public DateTime? PurchaseDt { get; set; }
    [DataMember] public string FarmRanchInd { get; set; }
    [DataMember] public string FarZoneCd { get; set; }
    [DataMember] public decimal? FinancedAmt { get; set; }
    [DataMember] public string FleetInd { get; set; }
    [DataMember] public int? GrsVOCWeight { get; set; }
    [DataMember] public string LeasedToName { get; set; }
    [DataMember] public decimal? LeasedAmt { get; set; }
    [DataMember] public int? LenVehLeased { get; set; }
    [DataMember] public string MotorCarrierActInd { get; set; }
    [DataMember] public string NearZoneCd { get; set; }
    [DataMember] public string NewVehInd { get; set; }
    [DataMember] public string OptionCd { get; set; }
    [DataMember] public string PrimaryClsCd { get; set; }
    /// <summary>
    /// The rating factors are decimal?, so fractional factors keep exact decimal precision.
    /// </summary>
    [DataMember] public decimal? PrimaryRtgFacLiab { get; set; }
    [DataMember] public decimal? PrimaryRFPDamage { get; set; }
    [DataMember] public int? RadiusUse { get; set; }
    [DataMember] public string RtgCdtCd { get; set; }
    [DataMember] public int? SeatingCapacity { get; set; }
    [DataMember] public string SndClsCd { get; set; }
    [DataMember] public decimal? SndRtgFac { get; set; }
    [DataMember] public string SelfPropelledVehInd { get; set; }
    [DataMember] public string SpecialClsCd { get; set; }
    [DataMember] public string SpecialUseCd { get; set; }
    [DataMember] public string UseLeasedVehDesc { get; set; }
    [DataMember] public string VehAlteredInd { get; set; }
    [DataMember] public string VehLeasedCd { get; set; }
    [DataMember] public string VehUseCd { get; set; }
    /// <summary>
    /// ZoneCombinationCd is an int? although the nearby zone codes are strings, so leading zeros in
    /// it cannot be kept.
    /// </summary>
    [DataMember] public int? ZoneCombinationCd { get; set; }
    [DataMember] public string ReplacedVIN { get; set; }
    [DataMember] public string DMVTransactionCd { get; set; }
    [DataMember] public string VehTcd { get; set; }
    [DataMember] public string TaxCd { get; set; }
    [DataMember] public string TaxTcd { get; set; }
    /// <summary>
    /// byte? holds 0 to 255, which is enough for days per week; a negative or larger number cannot
    /// be stored in it.
    /// </summary>
    [DataMember] public byte? NumDaysDrvPerWeek { get; set; }
    /// <summary>
    /// short? here, unlike the decimal? HorsePower of CommlUmbrellaWatercraftRow, so fractional
    /// horsepower cannot be represented.
    /// </summary>
    [DataMember] public short? HorsePower { get; set; }
  }
}
