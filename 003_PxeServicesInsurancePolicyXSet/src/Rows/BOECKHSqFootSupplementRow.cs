/*
 * Serializable supplement row with int? counts and decimal? cost totals. No code here adds
 * AddFeatureCostAmt or TotalMFCAmt into TotalReplCostAmt.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BOECKHSqFootSupplementRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PrefabMetalNo { get; set; }
    [DataMember] public int? NumExtraBath { get; set; }
    [DataMember] public int? NumHalfBaths { get; set; }
    [DataMember] public int? KitchenettePkgNo { get; set; }
    [DataMember] public int? ResdPerimeter { get; set; }
    /// <summary>
    /// These cost members are decimal?, unlike the int? AddFeatureCostAmt in BOECKHSquareFootRow,
    /// so copying a value there needs an explicit narrowing conversion.
    /// </summary>
    [DataMember] public decimal? AdjBaseResdCostAmt { get; set; }
    [DataMember] public int? TotalRtgUnits { get; set; }
    [DataMember] public int? TotalHoists { get; set; }
    /// <summary>
    /// Held as a string flag, not a bool.
    /// </summary>
    [DataMember] public string WoodFoundationInd { get; set; }
    [DataMember] public decimal? AddFeatureCostAmt { get; set; }
    [DataMember] public decimal? TotalMFCAmt { get; set; }
    [DataMember] public decimal? TotalReplCostAmt { get; set; }
  }
}
