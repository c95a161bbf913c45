/*
 * One construction component under ParentXSETID, pairing ComponentTcd with ConstCd and a nullable
 * int Thickness.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SafeVaultConstructionRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ComponentTcd { get; set; }
    [DataMember] public string ConstCd { get; set; }
    [DataMember] public int? Thickness { get; set; }
  }
}
