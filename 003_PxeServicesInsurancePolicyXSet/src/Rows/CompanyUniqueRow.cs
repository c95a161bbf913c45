/*
 * Holds a group name and a raw data string keyed by XSetID; this type never parses or checks
 * RawData.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CompanyUniqueRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? PKGRefXSetID { get; set; }
    [DataMember] public string GroupName { get; set; }
    [DataMember] public string RawData { get; set; }
  }
}
