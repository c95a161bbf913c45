/*
 * Pairs a RoofMaterialCd with a nullable decimal RoofMaterialPct under ParentXSETID. The contract
 * does not check the percentage's range.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class RoofingMaterialRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string RoofMaterialCd { get; set; }
    [DataMember] public decimal? RoofMaterialPct { get; set; }
  }
}
