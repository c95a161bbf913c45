/*
 * One XSET table row as a data contract with no parent or reference id. XSetTableBase.KnownTypes
 * finds it through its Row suffix and attribute.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class WorkCompLossOrPriorPolicyRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public decimal? AnnAmt { get; set; }
    /// <summary>
    /// decimal?, while ScheduledRtFac and ExperienceModFac below are int?, so only this factor can
    /// hold a fraction.
    /// </summary>
    [DataMember] public decimal? CompanyDFac { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public string InsurerName { get; set; }
    [DataMember] public string MultiStateInd { get; set; }
    [DataMember] public string NAICCd { get; set; }
    /// <summary>
    /// NumClaims, NumClaimsPaid and NumMedicalClaimsPaid are separate int? members; the class keeps
    /// them consistent neither with each other nor with the paid totals.
    /// </summary>
    [DataMember] public int? NumClaims { get; set; }
    [DataMember] public int? NumClaimsPaid { get; set; }
    [DataMember] public int? NumMedicalClaimsPaid { get; set; }
    [DataMember] public decimal? PaidTotalAmt { get; set; }
    [DataMember] public string PolicyNo { get; set; }
    [DataMember] public string PremTcd { get; set; }
    [DataMember] public decimal? ReserveTotalAmt { get; set; }
    [DataMember] public int? ScheduledRtFac { get; set; }
    [DataMember] public decimal? TotalIncurredAmt { get; set; }
    [DataMember] public decimal? TotalIndemnityPaidAmt { get; set; }
    [DataMember] public decimal? TotalMedicalPaidAmt { get; set; }
    [DataMember] public DateTime? ValuationDt { get; set; }
    [DataMember] public string LossRAInd { get; set; }
    [DataMember] public int? ExperienceModFac { get; set; }
  }
}
