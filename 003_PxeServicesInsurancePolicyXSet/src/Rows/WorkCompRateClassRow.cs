/*
 * One XSET table row as a data contract, registered by XSetTableBase.KnownTypes; it carries money
 * amounts as decimal? and counts as int?.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class WorkCompRateClassRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public decimal? ActualRemunerationAmt { get; set; }
    [DataMember] public decimal? CurTermAmt { get; set; }
    /// <summary>
    /// Exposure is int?, so unlike the decimal? amounts it takes whole numbers only.
    /// </summary>
    [DataMember] public int? Exposure { get; set; }
    [DataMember] public string IfAnyRtgBasisInd { get; set; }
    [DataMember] public int? NumEmp { get; set; }
    /// <summary>
    /// NumEmp, NumEmpFullTime and NumEmpPartTime are set independently; nothing here checks that
    /// the parts add up to NumEmp.
    /// </summary>
    [DataMember] public int? NumEmpFullTime { get; set; }
    [DataMember] public int? NumEmpPartTime { get; set; }
    [DataMember] public string PremBasisCd { get; set; }
    [DataMember] public decimal? Rate { get; set; }
    [DataMember] public string RtgClsCd { get; set; }
    [DataMember] public string RtgClsDesc { get; set; }
    [DataMember] public string RtgClsDescCd { get; set; }
    [DataMember] public string InsNameNo { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public decimal? EstRemunerationAmt { get; set; }
  }
}
