/*
 * Serializable supplement row with decimal? base cost values and int? feature totals; nothing here
 * computes TotalBaseCostAmt from BaseCostAmt.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BOECKHSupplementRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Cased HillsideCd here and HillsideCD in BOECKHHighValueRow, and each casing is its own wire
    /// name.
    /// </summary>
    [DataMember] public string HillsideCd { get; set; }
    [DataMember] public decimal? BaseCostAmt { get; set; }
    [DataMember] public decimal? TotalBaseCostAmt { get; set; }
    [DataMember] public int? TotalAddFeature { get; set; }
    [DataMember] public int? TotalOtherAddFeature { get; set; }
    [DataMember] public string OtherFeaturesDesc { get; set; }
  }
}
