/*
 * Pairs two node names with two ids as a serializable data contract; both ids are nullable, so a
 * missing side reads back as null instead of 0.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class IdRefRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string IdNodeName { get; set; }
    [DataMember] public int? IdXSETID { get; set; }
    [DataMember] public string IdRefNodeName { get; set; }
    [DataMember] public int? IdRefXSETID { get; set; }
  }
}
