/*
 * Minimal row tying a nullable RefusalDt to a parent row through ParentXSETID. A null date is
 * written as a nil element.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class RefusalInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public DateTime? RefusalDt { get; set; }
  }
}
