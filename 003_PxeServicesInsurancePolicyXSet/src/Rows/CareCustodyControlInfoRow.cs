/*
 * Data contract for a CareCustodyControlInfo record. It has XSetID, LinkInd and two nullable ids,
 * RefXSETID and PKGRefXSETID, then a property type and value, four indicator strings, an int
 * TotalArea and a description.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CareCustodyControlInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string PropertyTcd { get; set; }
    [DataMember] public decimal? PropertyVal { get; set; }
    /// <summary>
    /// Indicators are strings rather than bools, so any text is accepted, and an element absent
    /// from serialized data deserializes to null.
    /// </summary>
    [DataMember] public string HeldHarmlessInd { get; set; }
    [DataMember] public string SubrogationWaiverInd { get; set; }
    [DataMember] public string NamedInsInd { get; set; }
    [DataMember] public string OtherContractualLiabInd { get; set; }
    [DataMember] public int? TotalArea { get; set; }
    [DataMember] public string CCCDesc { get; set; }
  }
}
