/*
 * Data contract for additional replacement-cost items under ParentXSETID. IterationNo is a
 * nullable int, and the contract does not enforce its uniqueness among items sharing a parent.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ReplCostAdditionalItemsRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? IterationNo { get; set; }
    [DataMember] public string ItemTcd { get; set; }
    [DataMember] public string ItemCd { get; set; }
    [DataMember] public string ItemQualifierCd { get; set; }
    /// <summary>
    /// ItemVal is an int but ItemReplacementAmt is a decimal, so only the amount keeps fractional
    /// values.
    /// </summary>
    [DataMember] public int? ItemVal { get; set; }
    [DataMember] public decimal? ItemReplacementAmt { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public string NumericVFCd { get; set; }
  }
}
