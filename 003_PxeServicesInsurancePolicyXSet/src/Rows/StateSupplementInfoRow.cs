/*
 * Per-state supplement row referenced by RefXSETID and PkgRefXSETID. It holds a StateCd, a
 * WorkPerformedPct decimal, employee and location counts, a company code and a nullable RtDt date.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class StateSupplementInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PkgRefXSETID { get; set; }
    [DataMember] public string StateCd { get; set; }
    [DataMember] public decimal? WorkPerformedPct { get; set; }
    [DataMember] public int? NumEmp { get; set; }
    [DataMember] public int? NumLoc { get; set; }
    [DataMember] public string CompanyCd { get; set; }
    [DataMember] public DateTime? RtDt { get; set; }
  }
}
