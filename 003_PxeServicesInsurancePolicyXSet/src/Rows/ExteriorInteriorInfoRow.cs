/*
 * Data-contract record of one construction entry under a parent id: type strings, quality and
 * material codes, a material percentage and a base cost.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ExteriorInteriorInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string Type { get; set; }
    [DataMember] public string ConstQualityCd { get; set; }
    [DataMember] public string TypeCd { get; set; }
    [DataMember] public string MaterialCd { get; set; }
    /// <summary>
    /// MaterialPct is decimal? with no range check, and nothing makes the percentages of sibling
    /// rows sum to 100.
    /// </summary>
    [DataMember] public decimal? MaterialPct { get; set; }
    [DataMember] public decimal? BaseCostAmt { get; set; }
  }
}
