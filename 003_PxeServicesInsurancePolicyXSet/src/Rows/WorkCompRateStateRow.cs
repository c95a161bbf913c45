/*
 * One XSET table row as a data contract, registered by XSetTableBase.KnownTypes. Its reference id
 * is spelled RefXSetID, as in WorkCompIndividualsRow.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class WorkCompRateStateRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public DateTime? AnniversaryRtgDt { get; set; }
    [DataMember] public decimal? DepositAmt { get; set; }
    [DataMember] public string GoverningClsCd { get; set; }
    [DataMember] public int? LenRetroRtgPlan { get; set; }
    [DataMember] public string NAICCd { get; set; }
    /// <summary>
    /// A decimal?, unlike the string codes around it, so it carries a number rather than text.
    /// </summary>
    [DataMember] public decimal? NCCIIDNo { get; set; }
    [DataMember] public string ParticipatingPlanDescCd { get; set; }
    [DataMember] public string ParticipatingPlanInd { get; set; }
    [DataMember] public string RetroRtgPlanCd { get; set; }
    [DataMember] public string SafetyGrpInd { get; set; }
    [DataMember] public string StateCd { get; set; }
    [DataMember] public decimal? TotalPayrollAmt { get; set; }
    [DataMember] public string RatingBureauId { get; set; }
    [DataMember] public string EmployerId { get; set; }
    [DataMember] public decimal? EstAnnPremAmt { get; set; }
    [DataMember] public decimal? EstTotalAnnPremAmt { get; set; }
    /// <summary>
    /// short?: values from -32768 to 32767 only; a larger number in incoming data fails
    /// deserialization.
    /// </summary>
    [DataMember] public short? CoinsLimit { get; set; }
  }
}
