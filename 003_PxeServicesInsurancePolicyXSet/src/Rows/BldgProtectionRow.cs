/*
 * Serializable row of fire and burglary protection fields with no behavior. Distances and the
 * sprinklered percentage are decimal?, and codes and indicators are unchecked strings.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BldgProtectionRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? NumFireDivisions { get; set; }
    [DataMember] public int? NumUnitsInFireDivisions { get; set; }
    [DataMember] public string FireProtClsCd { get; set; }
    /// <summary>
    /// decimal? keeps a distance such as 2.5 exactly.
    /// </summary>
    [DataMember] public decimal? DistToFireStation { get; set; }
    [DataMember] public decimal? DistToHydrant { get; set; }
    [DataMember] public string FireExtinguisherInd { get; set; }
    [DataMember] public string ProtDevBurglarCd { get; set; }
    [DataMember] public string ProtDevFireCd { get; set; }
    [DataMember] public string ProtDevSmokeCd { get; set; }
    [DataMember] public string ProtDevSprinklerCd { get; set; }
    [DataMember] public string OtherProtDev { get; set; }
    [DataMember] public string ProtClsGradeCd { get; set; }
    [DataMember] public string ProtClsImprvInd { get; set; }
    [DataMember] public string DoorLockCd { get; set; }
    /// <summary>
    /// SprinkleredPct and SprinkleredInd are separate members, so setting one doesn't change the
    /// other, and nothing here bounds the percentage.
    /// </summary>
    [DataMember] public decimal? SprinkleredPct { get; set; }
    [DataMember] public string SoleUnitInFireDivisionInd { get; set; }
    /// <summary>
    /// ProtDevSmokeInd and ProtDevSmokeCd are distinct members with distinct wire names.
    /// </summary>
    [DataMember] public string ProtDevSmokeInd { get; set; }
    [DataMember] public string SprinkleredInd { get; set; }
    /// <summary>
    /// FireDistrictCd and FireDistrict are two separate strings.
    /// </summary>
    [DataMember] public string FireDistrictCd { get; set; }
    [DataMember] public string FireDistrict { get; set; }
  }
}
