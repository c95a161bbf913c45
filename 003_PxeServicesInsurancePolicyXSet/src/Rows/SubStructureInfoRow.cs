/*
 * Substructure record under ParentXSETID with foundation and type codes, area, quality, daylight
 * and cost members.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SubStructureInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string FoundationCd { get; set; }
    /// <summary>
    /// GroundFlrPct and FinishedBasementPct are nullable decimals with no range check, so any
    /// decimal value is accepted as-is.
    /// </summary>
    [DataMember] public decimal? GroundFlrPct { get; set; }
    [DataMember] public string SubstructureTcd { get; set; }
    [DataMember] public decimal? SurfaceArea { get; set; }
    [DataMember] public string DaylightInd { get; set; }
    [DataMember] public string ConstQualityCd { get; set; }
    [DataMember] public decimal? FinishedBasementPct { get; set; }
    [DataMember] public decimal? BaseCostAmt { get; set; }
    [DataMember] public string SubstructureInd { get; set; }
    [DataMember] public string BasementCTcd { get; set; }
  }
}
