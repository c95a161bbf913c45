/*
 * Describes another or prior policy: type, number, company, line codes, key dates, termination and
 * transfer data, years with the insurer and several amounts, as a serializable data contract.
 * Every member except XSetID is nullable. The amounts and dates are stored on their own, and
 * nothing checks or derives them.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class OtherOrPriorPolicyRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string PolicyType { get; set; }
    [DataMember] public string PolicyTcd { get; set; }
    [DataMember] public string PolicyNo { get; set; }
    [DataMember] public string NAICCd { get; set; }
    [DataMember] public string CompanyName { get; set; }
    [DataMember] public string LOBCd { get; set; }
    [DataMember] public string LOBSubCd { get; set; }
    [DataMember] public string CompanyProdCd { get; set; }
    [DataMember] public string DiscCd { get; set; }
    /// <summary>
    /// OriginalInceptionDt, EffDt, ExpDt and CurRetroDt are not compared, so any order of dates is
    /// kept as given.
    /// </summary>
    [DataMember] public DateTime? OriginalInceptionDt { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public DateTime? CurRetroDt { get; set; }
    [DataMember] public string PolicyTerminatedCd { get; set; }
    [DataMember] public string PolicyTransferInd { get; set; }
    /// <summary>
    /// YrsWPInsurer and PolicyYr are short?, so values above 32,767 or below -32,768 fail to
    /// deserialize.
    /// </summary>
    [DataMember] public short? YrsWPInsurer { get; set; }
    /// <summary>
    /// TotalCovAmt, LimitAmt and CurTermAmt are separate decimals, and none is computed from the
    /// others.
    /// </summary>
    [DataMember] public decimal? TotalCovAmt { get; set; }
    [DataMember] public decimal? ModFactor { get; set; }
    [DataMember] public decimal? LimitAmt { get; set; }
    [DataMember] public string AssignedRiskInd { get; set; }
    [DataMember] public decimal? CurTermAmt { get; set; }
    [DataMember] public short? PolicyYr { get; set; }
  }
}
