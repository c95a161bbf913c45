/*
 * Holds one payment plan: due day, deposit and down-payment values, installment count, fees and
 * rate, payment method, next-term plan, bank account data and dates, as a serializable data
 * contract. Each member except XSetID is nullable, and no member is computed from the others.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PaymentOptionRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string PymtPlanCd { get; set; }
    /// <summary>
    /// A byte?, so 0 to 255 deserializes, but nothing limits it to the days of a month.
    /// </summary>
    [DataMember] public byte? DayMonthDue { get; set; }
    [DataMember] public decimal? DepositAmt { get; set; }
    /// <summary>
    /// DownPymtPct and InstallmentPct are decimals with no range check, so nothing fixes whether 5
    /// or 0.05 means five percent.
    /// </summary>
    [DataMember] public decimal? DownPymtPct { get; set; }
    [DataMember] public int? NumPymt { get; set; }
    [DataMember] public decimal? InstallmentFeeAmt { get; set; }
    [DataMember] public decimal? InstallmentPct { get; set; }
    [DataMember] public decimal? CollectedByAgentAmt { get; set; }
    [DataMember] public string MethodPymtCd { get; set; }
    [DataMember] public string NextTermPymtPlanCd { get; set; }
    /// <summary>
    /// Also byte?, capped at 255 by the type alone, and not checked against NumPymt.
    /// </summary>
    [DataMember] public byte? MonthsBetweenPymt { get; set; }
    [DataMember] public string PymtCurrCd { get; set; }
    /// <summary>
    /// AcctNo and RoutingNo are strings, so leading zeros are kept exactly as sent.
    /// </summary>
    [DataMember] public string AcctNo { get; set; }
    /// <summary>
    /// A string here, while LocationRow types LocNo as int?, so copying between the two needs a
    /// conversion.
    /// </summary>
    [DataMember] public string LocNo { get; set; }
    [DataMember] public string RoutingNo { get; set; }
    [DataMember] public string BankName { get; set; }
    [DataMember] public string PayrollFreqCd { get; set; }
    [DataMember] public string CheckNo { get; set; }
    [DataMember] public string PhysicalRecordReq { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public DateTime? ChargeDt { get; set; }
  }
}
