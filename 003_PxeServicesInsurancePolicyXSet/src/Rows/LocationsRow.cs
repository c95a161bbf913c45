/*
 * Pairs a parent id with a child id plus a link indicator, and carries no other data.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class LocationsRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? ChildXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
  }
}
