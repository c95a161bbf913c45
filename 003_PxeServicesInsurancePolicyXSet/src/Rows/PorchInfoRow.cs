/*
 * Carries one porch record as a data contract: every property is a DataMember, so
 * DataContractSerializer writes each one under its own property name. Because no Order is given,
 * the members are written in alphabetical order.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PorchInfoRow
  {
    /// <summary>
    /// XSetID is the only non-nullable member, so a payload that omits it deserializes to 0 instead
    /// of null.
    /// </summary>
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string BasementInd { get; set; }
    [DataMember] public decimal? SurfaceArea { get; set; }
    [DataMember] public string SurfaceAreaUnitCd { get; set; }
    [DataMember] public int? StoopArea { get; set; }
    [DataMember] public int? NumPorches { get; set; }
    [DataMember] public decimal? NumStories { get; set; }
    [DataMember] public string PorchTcd { get; set; }
    [DataMember] public string BreezewayTcd { get; set; }
    [DataMember] public string FoundationCd { get; set; }
    [DataMember] public decimal? BaseCostAmt { get; set; }
    [DataMember] public string Type { get; set; }
  }
}
