/*
 * Sub-location under ParentXSETID. SubLocNo is a nullable decimal, so a fractional number such as
 * 1.1 round-trips; Description, FixedId and InterestCd are text.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SubLocationRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public decimal? SubLocNo { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public string InterestCd { get; set; }
  }
}
