/*
 * Holds one construction record as a flat data contract: construction and class codes, build dates
 * and cost, year built, foundation, areas, stories, basement data, structural codes and electrical
 * indicators. Its members serialize under their own names.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ConstructionRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ConstCd { get; set; }
    [DataMember] public string InsurerConstClsCd { get; set; }
    /// <summary>
    /// This percentage is an int?, so it holds whole percents only.
    /// </summary>
    [DataMember] public int? ClsInterpolationPct { get; set; }
    [DataMember] public DateTime? ConstBeganDt { get; set; }
    [DataMember] public DateTime? ConstEstEndDt { get; set; }
    [DataMember] public decimal? ConstCostAmt { get; set; }
    /// <summary>
    /// YrBuilt is a plain int? year, not a date.
    /// </summary>
    [DataMember] public int? YrBuilt { get; set; }
    [DataMember] public string FoundationCd { get; set; }
    [DataMember] public string BldgCEGIInd { get; set; }
    [DataMember] public string BldgCdEffGradeCd { get; set; }
    [DataMember] public string BldgEffGradeTcd { get; set; }
    [DataMember] public decimal? BldgArea { get; set; }
    /// <summary>
    /// NumStories is decimal?, so a value such as 2.5 can be stored.
    /// </summary>
    [DataMember] public decimal? NumStories { get; set; }
    [DataMember] public int? NumUnits { get; set; }
    [DataMember] public string BasementInd { get; set; }
    [DataMember] public string FinishedBasementInd { get; set; }
    /// <summary>
    /// BasementArea is int? while BldgArea above is decimal?, so only BldgArea keeps fractions.
    /// </summary>
    [DataMember] public int? BasementArea { get; set; }
    [DataMember] public int? NumBasements { get; set; }
    [DataMember] public string CovToWallsCd { get; set; }
    [DataMember] public string EarthquakeBGCd { get; set; }
    [DataMember] public decimal? MasonryVeneerPct { get; set; }
    [DataMember] public string StormShuttersCd { get; set; }
    [DataMember] public string HurricaneRGInd { get; set; }
    [DataMember] public int? ElectricalStrength { get; set; }
    [DataMember] public string FusesInd { get; set; }
    [DataMember] public string CircuitBInd { get; set; }
    [DataMember] public string RoofingMIRInd { get; set; }
  }
}
