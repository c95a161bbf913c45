/*
 * Data-contract record of underlying coverage: a run of code strings, one per liability kind, some
 * indicator strings and four dates. Each member is independent. The row holds no rule linking any
 * code to its date.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ExcessUnderlyingInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string DefenseCostCd { get; set; }
    [DataMember] public string PrevCovExclusionInd { get; set; }
    /// <summary>
    /// TailCovInd and TailEffDt are separate members, so a tail date may be present while the
    /// indicator is empty, and the row accepts either.
    /// </summary>
    [DataMember] public string TailCovInd { get; set; }
    [DataMember] public string AutoSymbol1Ind { get; set; }
    [DataMember] public string GLPolicyFormatCd { get; set; }
    [DataMember] public string AircraftLiabCd { get; set; }
    [DataMember] public string AirPassengerLiabCd { get; set; }
    [DataMember] public string AddInterestCd { get; set; }
    [DataMember] public string CareCustodyControlCd { get; set; }
    [DataMember] public string EmpBenefitLiabCd { get; set; }
    [DataMember] public string ForeignLiabTravelCd { get; set; }
    [DataMember] public string GarageKeepersLiabCd { get; set; }
    [DataMember] public string IncidentalMMCd { get; set; }
    [DataMember] public string LiquorLiabCd { get; set; }
    [DataMember] public string PollutionLiabCd { get; set; }
    [DataMember] public string ProfLiabCd { get; set; }
    [DataMember] public string VendorsLiabCd { get; set; }
    [DataMember] public string WatercraftLiabCd { get; set; }
    /// <summary>
    /// EmitDefaultValue keeps its default of true, so a null date is still written and marked nil
    /// rather than dropped.
    /// </summary>
    [DataMember] public DateTime? GLFrmEditionDt { get; set; }
    [DataMember] public DateTime? CurRetroDt { get; set; }
    [DataMember] public DateTime? UCMEntryDt { get; set; }
    [DataMember] public DateTime? TailEffDt { get; set; }
  }
}
