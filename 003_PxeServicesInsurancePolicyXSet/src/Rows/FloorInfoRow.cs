/*
 * Data-contract record of a floor string with RangeStart, RangeEnd and RangeTotalNo. Nothing here
 * checks that start is at most end or that the total matches the range.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class FloorInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string Floor { get; set; }
    [DataMember] public int? RangeStart { get; set; }
    [DataMember] public int? RangeEnd { get; set; }
    [DataMember] public int? RangeTotalNo { get; set; }
  }
}
