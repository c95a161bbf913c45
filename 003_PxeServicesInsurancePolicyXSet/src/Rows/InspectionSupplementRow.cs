/*
 * Holds one inspection supplement entry, such as cost-year and cost amounts for a ZIP code and
 * construction class, as a value-only data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class InspectionSupplementRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? IterationNo { get; set; }
    [DataMember] public string ZIPCd { get; set; }
    [DataMember] public int? LocMultiplier { get; set; }
    /// <summary>
    /// Named as a date but typed int?, so any date arrives as a plain number and no date parsing or
    /// checking happens here.
    /// </summary>
    [DataMember] public int? LocMultiplierDt { get; set; }
    [DataMember] public int? BaseCostYr { get; set; }
    [DataMember] public string ConstClsCd { get; set; }
    [DataMember] public decimal? BaseResdCostAmt { get; set; }
    [DataMember] public decimal? TotalABRCostAmt { get; set; }
  }
}
