/*
 * Data-contract record of the main dwelling fields: purchase data, construction and condition
 * codes, occupancy counts, rating codes and rates, and distance measures. Every member is a public
 * auto-property with no logic. None sets Order, so DataContractSerializer writes them
 * alphabetically. Reordering declarations therefore changes nothing on the wire, while renaming a
 * property does.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class DwellRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string PrincipalUnitAtRiskInd { get; set; }
    [DataMember] public string PolicyTcd { get; set; }
    [DataMember] public DateTime? PurchaseDt { get; set; }
    [DataMember] public decimal? PurchasePriceAmt { get; set; }
    [DataMember] public string OilStorageTankLocCd { get; set; }
    [DataMember] public string WiringTcd { get; set; }
    [DataMember] public DateTime? WiringInspectedDt { get; set; }
    [DataMember] public string HousekeepingCondCd { get; set; }
    [DataMember] public string StormShuttersCd { get; set; }
    [DataMember] public int? FlrUnitLoc { get; set; }
    [DataMember] public int? NumOtherStructures { get; set; }
    [DataMember] public decimal? OtherStructureAmt { get; set; }
    [DataMember] public string AddResdInd { get; set; }
    /// <summary>
    /// FullTimeResd and PartTimeResd are separate int? counts, and nothing here keeps them
    /// consistent with NumResd.
    /// </summary>
    [DataMember] public int? FullTimeResd { get; set; }
    [DataMember] public int? PartTimeResd { get; set; }
    [DataMember] public int? LandArea { get; set; }
    [DataMember] public string ThermoCCHInd { get; set; }
    [DataMember] public string DogTcd { get; set; }
    /// <summary>
    /// HillsidePct is decimal? while HillsideIncline is int?, so the incline cannot carry a
    /// fraction. HillSideInd further down is a separate string, and no link to these two is
    /// enforced.
    /// </summary>
    [DataMember] public decimal? HillsidePct { get; set; }
    [DataMember] public int? HillsideIncline { get; set; }
    [DataMember] public string PublicOfficeInd { get; set; }
    [DataMember] public string AreaTypeSurroundingCd { get; set; }
    [DataMember] public string RentedToOthersInd { get; set; }
    [DataMember] public string BusinessConductedInd { get; set; }
    [DataMember] public string AddResdCarrierCd { get; set; }
    [DataMember] public string AddResdPolicyNo { get; set; }
    [DataMember] public string RetrofitBoltInd { get; set; }
    [DataMember] public int? PrevLocNo { get; set; }
    [DataMember] public string CommlExposureInd { get; set; }
    [DataMember] public int? YrOccupancy { get; set; }
    /// <summary>
    /// NumRooms is decimal? rather than an integer, so a value such as 5.5 is representable.
    /// </summary>
    [DataMember] public decimal? NumRooms { get; set; }
    [DataMember] public int? NumApartments { get; set; }
    [DataMember] public string ResdTcd { get; set; }
    [DataMember] public string DwellUseCd { get; set; }
    [DataMember] public string OccupancyTcd { get; set; }
    [DataMember] public string VisibilityInd { get; set; }
    [DataMember] public string DayTimeOccupancyInd { get; set; }
    [DataMember] public int? LenRentedToOthers { get; set; }
    [DataMember] public int? LenCOccupied { get; set; }
    [DataMember] public string TerritoryCd { get; set; }
    [DataMember] public string PersonalLTCd { get; set; }
    [DataMember] public string OLAndTCd { get; set; }
    [DataMember] public string ClsSpecificRtCd { get; set; }
    [DataMember] public string HomeRtgCdtCd { get; set; }
    [DataMember] public int? PremGrp { get; set; }
    [DataMember] public int? ECPremGrp { get; set; }
    [DataMember] public decimal? FireECRt { get; set; }
    [DataMember] public string WindClsCd { get; set; }
    /// <summary>
    /// NumResd and NumFamilies are byte?, limited to 0 to 255. Assigning a larger int needs an
    /// explicit cast, which wraps in an unchecked context, so 300 becomes 44.
    /// </summary>
    [DataMember] public byte? NumResd { get; set; }
    [DataMember] public byte? NumFamilies { get; set; }
    [DataMember] public string PlumbingCondCd { get; set; }
    [DataMember] public string PlumbingLeaksInd { get; set; }
    [DataMember] public string WindSLMFeature { get; set; }
    [DataMember] public string UnderConstInd { get; set; }
    [DataMember] public string HillSideInd { get; set; }
    [DataMember] public string OtherStructureInd { get; set; }
    [DataMember] public string DwellLocCd { get; set; }
    [DataMember] public string FireDistrict { get; set; }
    /// <summary>
    /// FireDistrictCd is decimal?, unlike the string Cd members around it, so a code containing
    /// letters or leading zeros cannot be held in it.
    /// </summary>
    [DataMember] public decimal? FireDistrictCd { get; set; }
    /// <summary>
    /// ResidenceCondCd also appears on DwellInspectionValuationRow; the two copies are independent,
    /// and nothing keeps them equal.
    /// </summary>
    [DataMember] public string ResidenceCondCd { get; set; }
    [DataMember] public string ULApprovalCls { get; set; }
    [DataMember] public string RoofCondCd { get; set; }
    [DataMember] public byte? NumPartTimeEmp { get; set; }
    [DataMember] public string DistMeasureCd { get; set; }
    [DataMember] public decimal? DistTidalWater { get; set; }
    [DataMember] public decimal? GrossRcptsFarming { get; set; }
  }
}
