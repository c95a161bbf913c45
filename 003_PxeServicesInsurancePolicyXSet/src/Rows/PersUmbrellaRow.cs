/*
 * Holds personal umbrella exposure data: territory and business-pursuits codes, an
 * underlying-certificate indicator and thirteen separate counts of vehicles, operators,
 * residences, rentals, offices, properties, watercraft and farms. It is a serializable data
 * contract. Every count is byte?, so only 0 to 255 fits, and a larger number fails to deserialize.
 * Null means no count was given, which is not the same as zero.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PersUmbrellaRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string TerritoryCd { get; set; }
    [DataMember] public string BusinessPursuitsTcd { get; set; }
    [DataMember] public string UnderlyingCertInd { get; set; }
    /// <summary>
    /// None of the counts is derived from another, so NumYouthfulOperators is not checked against
    /// NumInexperiencedOperators or NumAutomobiles.
    /// </summary>
    [DataMember] public byte? NumAutomobiles { get; set; }
    [DataMember] public byte? NumInexperiencedOperators { get; set; }
    [DataMember] public byte? NumRecreationalVeh { get; set; }
    [DataMember] public byte? NumResd { get; set; }
    [DataMember] public byte? NumRentedDwellings { get; set; }
    [DataMember] public byte? NumOfficesStudios { get; set; }
    [DataMember] public byte? NumOBProperties { get; set; }
    [DataMember] public byte? NumWaterCraft { get; set; }
    [DataMember] public byte? NumYouthfulOperators { get; set; }
    [DataMember] public byte? NumLicensedRVs { get; set; }
    /// <summary>
    /// Three farm counts, one for each threshold; they are stored on their own and are not summed
    /// or checked for order.
    /// </summary>
    [DataMember] public byte? NumFarmsThresh1 { get; set; }
    [DataMember] public byte? NumFarmsThresh2 { get; set; }
    [DataMember] public byte? NumFarmsThresh3 { get; set; }
  }
}
