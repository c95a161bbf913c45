/*
 * Serializable row of occupancy rating inputs: two decimal? values and a set of unchecked code
 * strings. No behavior ties the values to the codes.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BMOccupancyRateRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string OccupancyClsCd { get; set; }
    [DataMember] public string OccupancyDesc { get; set; }
    /// <summary>
    /// decimal? keeps a value such as 150000.50 exactly.
    /// </summary>
    [DataMember] public decimal? EquipmentVal { get; set; }
    [DataMember] public decimal? BldgVal { get; set; }
    [DataMember] public string HeatingBoilerInd { get; set; }
    [DataMember] public string ProcessingBoilerInd { get; set; }
    [DataMember] public string PDLMCd { get; set; }
    [DataMember] public string PDLimitsGrpCd { get; set; }
    [DataMember] public string PDDeductibleGrpCd { get; set; }
    [DataMember] public string CovModificationCd { get; set; }
    /// <summary>
    /// DedductibleGrpCd and PDDeductibleGrpCd are separate members with separate wire names, so
    /// setting one leaves the other unchanged.
    /// </summary>
    [DataMember] public string DedductibleGrpCd { get; set; }
    [DataMember] public string LimitsGrpCd { get; set; }
  }
}
