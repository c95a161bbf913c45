/*
 * Data contract for a CommlAutoPolicyInfo record keyed only by XSetID and LinkInd, with no parent
 * or reference id. It gathers many indicator strings, three decimal percentages, three decimal
 * maximum-exposure amounts, four int vehicle counts, jurisdiction codes, route points and a garage
 * description. Nothing in the class checks consistency between members, so readers get exactly
 * what was stored or deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlAutoPolicyInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string CompensationPTInd { get; set; }
    [DataMember] public string ContingentCovFOBInd { get; set; }
    [DataMember] public string DrvPhysicalsInd { get; set; }
    [DataMember] public string DrvRecruitingMethodInd { get; set; }
    [DataMember] public string DrvTestingInd { get; set; }
    [DataMember] public string DrvTrainingCd { get; set; }
    [DataMember] public string HaulForOthersInd { get; set; }
    [DataMember] public string HireEquipmentInd { get; set; }
    [DataMember] public string InsuringAgreementInd { get; set; }
    [DataMember] public string LeasedWithOperatorInd { get; set; }
    [DataMember] public string LeaseVehToOthersInd { get; set; }
    /// <summary>
    /// Percentages are decimal? with no range check and no fixed scale, so 25 and 0.25 are both
    /// stored unchanged, as are values outside 0 to 100.
    /// </summary>
    [DataMember] public decimal? LeasedPct { get; set; }
    [DataMember] public decimal? MaxExposureAllVehAmt { get; set; }
    [DataMember] public decimal? MaxExposureLocAmt { get; set; }
    [DataMember] public decimal? MaxExposureVehAmt { get; set; }
    [DataMember] public string MVRVerificationInd { get; set; }
    /// <summary>
    /// The four vehicle counts are independent int? members, and NumVehCovered is not checked
    /// against NumVehInFleet or NumVehOwned.
    /// </summary>
    [DataMember] public int? NumVehOwned { get; set; }
    [DataMember] public int? NumVehInFleet { get; set; }
    [DataMember] public int? NumVehPDDisc { get; set; }
    [DataMember] public int? NumVehCovered { get; set; }
    [DataMember] public string OthersUnderPermitInd { get; set; }
    [DataMember] public decimal? BelongToOthersPct { get; set; }
    [DataMember] public decimal? AnnGrsSalesFOBPct { get; set; }
    [DataMember] public string PrimaryRtgJurisdiction { get; set; }
    [DataMember] public string RadiusExceededInd { get; set; }
    [DataMember] public string TargetCommoditiesInd { get; set; }
    [DataMember] public string CarrierTcd { get; set; }
    [DataMember] public string ShipperTcd { get; set; }
    [DataMember] public string VehMaintInd { get; set; }
    [DataMember] public string PrimaryRJCd { get; set; }
    [DataMember] public string CovForCAInd { get; set; }
    /// <summary>
    /// CovForCAInd, CovForMXInd and CovForUSInd are separate strings, so any combination can be
    /// set, including none.
    /// </summary>
    [DataMember] public string CovForMXInd { get; set; }
    [DataMember] public string CovForUSInd { get; set; }
    [DataMember] public string DestinationPoint { get; set; }
    [DataMember] public string DeparturePoint { get; set; }
    [DataMember] public string GarageDesc { get; set; }
  }
}
