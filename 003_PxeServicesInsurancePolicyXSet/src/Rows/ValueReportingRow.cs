/*
 * One XSET table row as a data contract, carrying a RefXSETID rather than a ParentXSETID; it
 * reaches the serializer through XSetTableBase.KnownTypes.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ValueReportingRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string SubjectInsCd { get; set; }
    [DataMember] public decimal? AvgPremisesVal { get; set; }
    [DataMember] public decimal? AvgOtherLocVal { get; set; }
    [DataMember] public decimal? AvgAAIVal { get; set; }
    [DataMember] public decimal? AvgNOALimit { get; set; }
    /// <summary>
    /// Unlike AvgPremisesVal, this member, AvgPremisesVal3 and AvgNOAAggAmt are int?, so they hold
    /// whole numbers only.
    /// </summary>
    [DataMember] public int? AvgPremisesVal2 { get; set; }
    [DataMember] public int? AvgPremisesVal3 { get; set; }
    [DataMember] public int? AvgNOAAggAmt { get; set; }
  }
}
