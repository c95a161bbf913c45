/*
 * Serializable row of cost-estimate inputs and totals as flat nullable fields. Totals such as
 * TotalReplacementCost are stored values, not computed from the areas or LocMultiplier here, so
 * changing an area does not update them.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BOECKHHighValueRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// byte? allows 0 to 255, so an IterationNo of 256 won't fit.
    /// </summary>
    [DataMember] public byte? IterationNo { get; set; }
    [DataMember] public string ZipCD { get; set; }
    [DataMember] public DateTime? InspectionDt { get; set; }
    [DataMember] public DateTime? LocMultiplierDt { get; set; }
    /// <summary>
    /// short? year; a four-digit year fits because the range runs to 32767.
    /// </summary>
    [DataMember] public short? BaseCostYr { get; set; }
    [DataMember] public string ConstClsCD { get; set; }
    [DataMember] public string MaterialCD { get; set; }
    [DataMember] public string HillsideCD { get; set; }
    /// <summary>
    /// int? areas: null means no value was supplied, which differs from 0.
    /// </summary>
    [DataMember] public int? TotalArea { get; set; }
    [DataMember] public int? BaseCostAmt { get; set; }
    [DataMember] public int? BaseResdCostAmt { get; set; }
    [DataMember] public int? UBasementArea { get; set; }
    [DataMember] public int? PFBasementArea { get; set; }
    [DataMember] public int? FBasementArea { get; set; }
    [DataMember] public int? BasementCostAmt { get; set; }
    [DataMember] public string GarageTCd { get; set; }
    [DataMember] public int? GarageArea { get; set; }
    [DataMember] public int? DeckArea { get; set; }
    [DataMember] public int? EnclBreezeArea { get; set; }
    [DataMember] public int? EnclPorchArea { get; set; }
    [DataMember] public int? GreenhouseArea { get; set; }
    [DataMember] public int? SprinklerArea { get; set; }
    [DataMember] public int? UnfinishedArea { get; set; }
    [DataMember] public string OtherFeaturesDesc { get; set; }
    [DataMember] public int? TotalOtherAddFeature { get; set; }
    [DataMember] public int? TotalAddFeature { get; set; }
    [DataMember] public int? TotalABRCostAmt { get; set; }
    /// <summary>
    /// decimal? keeps a multiplier such as 1.07 exactly, while the int? cost members hold whole
    /// numbers only.
    /// </summary>
    [DataMember] public decimal? LocMultiplier { get; set; }
    [DataMember] public int? TotalReplacementCost { get; set; }
  }
}
