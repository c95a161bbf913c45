/*
 * Coverage row under ParentXSETID and PKGRefXSETID. Seq is a nullable int, and LimitAmt,
 * CurTermAmt and RtgMod are nullable decimals written as nil when unset.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SCAPCoverageRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public int? Seq { get; set; }
    [DataMember] public decimal? LimitAmt { get; set; }
    [DataMember] public decimal? CurTermAmt { get; set; }
    [DataMember] public decimal? RtgMod { get; set; }
  }
}
