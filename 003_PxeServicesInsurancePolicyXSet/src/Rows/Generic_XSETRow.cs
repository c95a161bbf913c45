/*
 * Data-contract record with three int? slots, ID1 to ID3, and five string slots, Val1 to Val5.
 * Their meaning comes only from the code that fills and reads them.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class Generic_XSETRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? ID1 { get; set; }
    [DataMember] public int? ID2 { get; set; }
    [DataMember] public int? ID3 { get; set; }
    [DataMember] public string Val1 { get; set; }
    [DataMember] public string Val2 { get; set; }
    [DataMember] public string Val3 { get; set; }
    [DataMember] public string Val4 { get; set; }
    [DataMember] public string Val5 { get; set; }
  }
}
