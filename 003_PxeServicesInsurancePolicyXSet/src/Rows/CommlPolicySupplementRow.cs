/*
 * Holds a CommlPolicySupplement record with XSetID, RefXSETID and LinkInd. It carries audit,
 * reporting and catastrophe settings, business descriptions and industry codes, member and
 * employee counts, policy and farm types, and length in business. It also holds decimal sales and
 * payroll totals, a proposed retro date, a counter-signature state, and several parent and
 * subsidiary indicators.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  /// <summary>
  /// Without an explicit Order, the data contract serializer writes members alphabetically rather
  /// than in declaration order, so a member added at the bottom of this class is not appended at
  /// the end of the serialized element.
  /// </summary>
  [DataContract]
  public class CommlPolicySupplementRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string AuditInd { get; set; }
    [DataMember] public string RptPeriodCd { get; set; }
    /// <summary>
    /// BusinessStartDt is a date while LenInBusiness is a separate int?, and the class does not
    /// derive one from the other.
    /// </summary>
    [DataMember] public DateTime? BusinessStartDt { get; set; }
    [DataMember] public string CatastropheInd { get; set; }
    [DataMember] public string CounterSignatureInd { get; set; }
    [DataMember] public string OperationsDesc { get; set; }
    [DataMember] public string GeneralLiabCd { get; set; }
    [DataMember] public string NatureBusinessCd { get; set; }
    [DataMember] public string SICCd { get; set; }
    [DataMember] public int? NumMembers { get; set; }
    [DataMember] public int? NumEmp { get; set; }
    [DataMember] public string PolicyTcd { get; set; }
    [DataMember] public string SubsidiariesCovNeededInd { get; set; }
    [DataMember] public string FarmRanchTcd { get; set; }
    [DataMember] public int? LenInBusiness { get; set; }
    [DataMember] public decimal? AnnSalesAmt { get; set; }
    [DataMember] public decimal? TotalPayrollAmt { get; set; }
    [DataMember] public string SelfInsInd { get; set; }
    [DataMember] public string AuditFreqCd { get; set; }
    [DataMember] public DateTime? ProposedRetroDt { get; set; }
    [DataMember] public string CounterSignatureState { get; set; }
    [DataMember] public string FstDollarDefenseInd { get; set; }
    [DataMember] public string ControllingStateCd { get; set; }
    /// <summary>
    /// SubsidiaryInd, ParentCompanyInd and SubsidiariesInd are independent strings and
    /// ParentCompany holds free text, so no combination of them is rejected here.
    /// </summary>
    [DataMember] public string SubsidiaryInd { get; set; }
    [DataMember] public string ParentCompanyInd { get; set; }
    [DataMember] public string SubsidiariesInd { get; set; }
    [DataMember] public string FSProgramInd { get; set; }
    [DataMember] public string FECTMatlInd { get; set; }
    [DataMember] public string NAICSCd { get; set; }
    [DataMember] public string ParentCompany { get; set; }
    [DataMember] public string SignCoverageTCD { get; set; }
  }
}
