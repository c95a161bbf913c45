/*
 * Holds a ClaimOccurance record. After XSetID, RefXSETID and LinkInd it carries claim identifiers
 * and status codes, report and loss dates, many descriptive strings, location data, two decimal
 * amounts and adjuster details. Every member except XSetID is nullable or a string, so a partly
 * filled claim round-trips with absent members left null.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ClaimOccuranceRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ClaimTcd { get; set; }
    [DataMember] public string AgencyClaimId { get; set; }
    [DataMember] public string CompanyClaimId { get; set; }
    [DataMember] public string PolicyRenewalInd { get; set; }
    [DataMember] public string ClaimStatusCd { get; set; }
    /// <summary>
    /// Member and class names are serialized exactly as spelled, so PrevioslyRptInd and
    /// ClaimOccurance are part of the data contract, and renaming either changes the element names
    /// that other parties read and write.
    /// </summary>
    [DataMember] public string PrevioslyRptInd { get; set; }
    [DataMember] public DateTime? RptDt { get; set; }
    [DataMember] public string RptNo { get; set; }
    [DataMember] public DateTime? LossDt { get; set; }
    /// <summary>
    /// LossTime is a string kept apart from LossDt, so this type neither parses the time nor
    /// combines it with the date.
    /// </summary>
    [DataMember] public string LossTime { get; set; }
    [DataMember] public string LossSummaryDesc { get; set; }
    [DataMember] public string IncidentDesc { get; set; }
    [DataMember] public string DamageDesc { get; set; }
    [DataMember] public string ResponsibleDept { get; set; }
    [DataMember] public string WhereOccuredDesc { get; set; }
    [DataMember] public string LocCd { get; set; }
    [DataMember] public int? LocNo { get; set; }
    [DataMember] public string AddClaimsInd { get; set; }
    [DataMember] public string CatastropheCd { get; set; }
    [DataMember] public string ViolationsCitationsInd { get; set; }
    [DataMember] public decimal? ProbableIncurredAmt { get; set; }
    [DataMember] public string AdjusterNo { get; set; }
    [DataMember] public DateTime? AdjusterAssignedDt { get; set; }
    [DataMember] public DateTime? RetroDt { get; set; }
    [DataMember] public decimal? ReservedAmt { get; set; }
    [DataMember] public string SiteLocCd { get; set; }
    [DataMember] public string ReportedBy { get; set; }
    [DataMember] public string ReportedTo { get; set; }
    [DataMember] public string FICONo { get; set; }
    [DataMember] public string LossCauseCd { get; set; }
    [DataMember] public string AuthorityContacted { get; set; }
  }
}
