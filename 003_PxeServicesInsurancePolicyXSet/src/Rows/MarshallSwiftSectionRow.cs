/*
 * Holds one section number and its integer value with the row's ids, as a serializable data
 * contract holding only values.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class MarshallSwiftSectionRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? SectionNo { get; set; }
    [DataMember] public int? SectionVal { get; set; }
  }
}
