/*
 * Serializable real-estate record placed under ParentXSETID and PKGRefXSETID. Counts such as
 * pools, diving boards and apartments are nullable ints.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class RealEstateRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string InterestCd { get; set; }
    [DataMember] public int? LandArea { get; set; }
    [DataMember] public int? NumDivingBoards { get; set; }
    [DataMember] public int? NumSwimmingPools { get; set; }
    [DataMember] public int? NumApartments { get; set; }
    [DataMember] public string OccupancyCd { get; set; }
    [DataMember] public string RealEstateTcd { get; set; }
    [DataMember] public int? YrBuilt { get; set; }
    /// <summary>
    /// NumStories is a decimal, unlike the integer counts above, so a fractional value such as 1.5
    /// is kept as given.
    /// </summary>
    [DataMember] public decimal? NumStories { get; set; }
  }
}
