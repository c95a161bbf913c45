/*
 * Location row referenced by RefXSETID and PKGRefXSETID. It holds a PredominantLocInd flag,
 * interest, exposure and occupancy text, and a NatureBusinessCD code.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SCAPLocationInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string PredominantLocInd { get; set; }
    [DataMember] public string InterestCd { get; set; }
    /// <summary>
    /// YrBuilt is a short here but an int in RealEstateRow, so the same name maps to different
    /// ranges in the two contracts.
    /// </summary>
    [DataMember] public short? YrBuilt { get; set; }
    [DataMember] public string SurroundExposures { get; set; }
    [DataMember] public string OperOccupancy { get; set; }
    [DataMember] public string NatureBusinessCD { get; set; }
  }
}
