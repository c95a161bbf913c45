/*
 * Data-contract record of state-specific dwelling supplements under a ParentXSETID: rates,
 * distance counts, hydrant and protection codes, and a few amounts. Members are independent
 * nullable values with no validation. Only XSetID is non-nullable, so it defaults to 0.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class DwellStateSupplementRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public decimal? BrushFireRt { get; set; }
    [DataMember] public string ChimneyCd { get; set; }
    [DataMember] public string ClsDApplicableInd { get; set; }
    [DataMember] public string ClsHProtWarrantyInd { get; set; }
    [DataMember] public string ContinuousRenewalInd { get; set; }
    /// <summary>
    /// DistToBrush, DistToOceanWater and DistATFPlain are int?, so they hold whole units only, and
    /// this row records no unit for them.
    /// </summary>
    [DataMember] public int? DistToBrush { get; set; }
    [DataMember] public int? DistToOceanWater { get; set; }
    [DataMember] public decimal? DwellInsurableAmt { get; set; }
    [DataMember] public string EarthquakeCountyCd { get; set; }
    [DataMember] public int? ExposureWarranty { get; set; }
    [DataMember] public int? DistATFPlain { get; set; }
    [DataMember] public decimal? FireRecordPct { get; set; }
    [DataMember] public string FringeRtInd { get; set; }
    [DataMember] public string HydrantLocCd { get; set; }
    [DataMember] public string HydrantMunicipality { get; set; }
    [DataMember] public string HydrantTcd { get; set; }
    [DataMember] public string InspectionCdtInd { get; set; }
    [DataMember] public decimal? KeyRt { get; set; }
    [DataMember] public string MineSubsidenceCd { get; set; }
    [DataMember] public int? NumEntrances { get; set; }
    [DataMember] public string PlaceCd { get; set; }
    [DataMember] public string RtgCd { get; set; }
    /// <summary>
    /// RenieSquare keeps this exact spelling, because the property name is the serialized element
    /// name.
    /// </summary>
    [DataMember] public string RenieSquare { get; set; }
    [DataMember] public string RiskNoBrushHazard { get; set; }
    [DataMember] public string RuralFireProtDistrictCd { get; set; }
    [DataMember] public string RuralProtInd { get; set; }
    [DataMember] public string SeacoastWPCd { get; set; }
    [DataMember] public string SingleEntryApartmentInd { get; set; }
    [DataMember] public decimal? TenantsREAmt { get; set; }
    [DataMember] public string WindPlanInd { get; set; }
    [DataMember] public decimal? BrushFSAmt { get; set; }
    /// <summary>
    /// FireRecordCdInd is a string flag stored separately from FireRecordPct, and the row does not
    /// relate the two.
    /// </summary>
    [DataMember] public string FireRecordCdInd { get; set; }
  }
}
