/*
 * Carries a CommlPolicyInfo record, the widest row here, keyed by XSetID and LinkInd with no
 * parent or reference id. It holds policy number and version, LOB and state codes, status with its
 * date, producer and office codes, and inception, effective, expiry and assignment dates. It also
 * covers billing and payor settings, signature data, renewal settings, loss totals and a series of
 * decimal premium amounts.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  /// <summary>
  /// No Name or Namespace is given, so the contract name is the class name and its namespace comes
  /// from the CLR namespace. Renaming or moving the class changes what serialized data must carry.
  /// </summary>
  [DataContract]
  public class CommlPolicyInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string PolicyNo { get; set; }
    [DataMember] public string PolicyVersion { get; set; }
    [DataMember] public string GrpId { get; set; }
    [DataMember] public string NAICCd { get; set; }
    [DataMember] public string LOBCd { get; set; }
    [DataMember] public string LOBSubCd { get; set; }
    [DataMember] public string ControllingStateCd { get; set; }
    [DataMember] public string PolicyStatusCd { get; set; }
    [DataMember] public DateTime? PolicyStatusDt { get; set; }
    [DataMember] public string ProducerSubCd { get; set; }
    [DataMember] public string StateLicNo { get; set; }
    [DataMember] public string CarrierOfficeCd { get; set; }
    [DataMember] public string ProdCd { get; set; }
    /// <summary>
    /// InceptionDt, EffDt and ExpDt are independent DateTime? members, and this type enforces no
    /// order among them, so an expiry before the effective date is accepted.
    /// </summary>
    [DataMember] public DateTime? InceptionDt { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public DateTime? AssignmentDt { get; set; }
    [DataMember] public string MinPremInd { get; set; }
    [DataMember] public string NewAcctInd { get; set; }
    [DataMember] public string RiskNewToAgency { get; set; }
    [DataMember] public string OtherInsWithCompanyCd { get; set; }
    [DataMember] public string BilAcctNo { get; set; }
    [DataMember] public string STPremMethodCd { get; set; }
    [DataMember] public string BilMethodCd { get; set; }
    [DataMember] public string PayorCd { get; set; }
    [DataMember] public string LanguageCd { get; set; }
    [DataMember] public string SignatureFrmTcd { get; set; }
    [DataMember] public string SignedByCd { get; set; }
    [DataMember] public DateTime? FrmSignedDt { get; set; }
    [DataMember] public string MailingResponsibiltyCd { get; set; }
    [DataMember] public string CustomerServicingCd { get; set; }
    [DataMember] public int? AccConvictionYrs { get; set; }
    /// <summary>
    /// BranchRPCD1 and BranchRPCD2 are two fixed slots rather than a list, so a third value has no
    /// place in this contract.
    /// </summary>
    [DataMember] public string BranchRPCD1 { get; set; }
    [DataMember] public string BranchRPCD2 { get; set; }
    [DataMember] public string PrintedDocsRequestInd { get; set; }
    /// <summary>
    /// The decimal amounts from QuotedPremAmt to WrittenAmt, along with CommPremAmt and EstTermAmt,
    /// sit side by side. This type derives none of them from the others, not even NetChangeAmt.
    /// </summary>
    [DataMember] public decimal? QuotedPremAmt { get; set; }
    [DataMember] public decimal? NominalTermAmt { get; set; }
    [DataMember] public decimal? FullTermAmt { get; set; }
    [DataMember] public decimal? CurTermAmt { get; set; }
    [DataMember] public decimal? NetChangeAmt { get; set; }
    [DataMember] public decimal? WrittenAmt { get; set; }
    [DataMember] public DateTime? RtEffDt { get; set; }
    /// <summary>
    /// RenewalTerm is an int? with no unit fixed by this type.
    /// </summary>
    [DataMember] public int? RenewalTerm { get; set; }
    [DataMember] public string RenewalBilMethodCd { get; set; }
    [DataMember] public string RenewalPayorCd { get; set; }
    /// <summary>
    /// NumLosses is an int? count and TotalLossAmt a separate decimal?, so a total can be present
    /// while the count is null, or the reverse.
    /// </summary>
    [DataMember] public int? NumLosses { get; set; }
    [DataMember] public decimal? TotalLossAmt { get; set; }
    [DataMember] public string WrapUpInd { get; set; }
    [DataMember] public decimal? CommPremAmt { get; set; }
    [DataMember] public decimal? EstTermAmt { get; set; }
    [DataMember] public string NotForProfitInd { get; set; }
  }
}
