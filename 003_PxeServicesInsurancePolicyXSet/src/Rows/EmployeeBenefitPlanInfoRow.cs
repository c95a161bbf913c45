/*
 * Data-contract record of benefit plan facts: indicator strings, a plan name, an asset amount and
 * three counts.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class EmployeeBenefitPlanInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ERISAInd { get; set; }
    [DataMember] public string PlanName { get; set; }
    [DataMember] public decimal? AssetValAmt { get; set; }
    [DataMember] public int? NumPlanParticipants { get; set; }
    /// <summary>
    /// NumPlanParticipants and NumEmployees are separate int? values, and no rule here keeps
    /// participants at or below employees.
    /// </summary>
    [DataMember] public int? NumEmployees { get; set; }
    [DataMember] public string StateLSFRInd { get; set; }
    [DataMember] public int? NumHPAssets { get; set; }
  }
}
