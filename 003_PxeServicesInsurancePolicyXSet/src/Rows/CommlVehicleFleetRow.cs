/*
 * Holds vehicle counts split by ownership, lease and radius, together with territory and type
 * codes and descriptions, as a flat data contract whose members serialize under their property
 * names.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlVehicleFleetRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    /// <summary>
    /// The vehicle counts are separate int? members; this type computes no total, so any sum of
    /// them is left to callers.
    /// </summary>
    [DataMember] public int? NumVehOwned { get; set; }
    [DataMember] public int? NumVehIntermediateRadius { get; set; }
    [DataMember] public int? NumVehLocalRadius { get; set; }
    [DataMember] public int? NumVehLongDistRadius { get; set; }
    [DataMember] public int? NumVehLongTermLeased { get; set; }
    [DataMember] public int? NumVehNonOwned { get; set; }
    [DataMember] public int? NumVehTripLeased { get; set; }
    [DataMember] public string PropertyHauledDesc { get; set; }
    [DataMember] public int? RadiusUse { get; set; }
    [DataMember] public string TerritoryCd { get; set; }
    [DataMember] public string VehTcd { get; set; }
    [DataMember] public string OtherVehDesc { get; set; }
  }
}
