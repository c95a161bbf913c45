/*
 * Serializable row with the non-nullable XSetID, three nullable int members and two unchecked code
 * strings, and no behavior.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BMObjectRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string ObjectTCd { get; set; }
    [DataMember] public string ObjectExtensionCd { get; set; }
  }
}
