/*
 * Holds a CommlCoverageSupplement record with XSetID, RefXSETID and LinkInd. It carries a
 * BlanketNo, a coverage sub code, two retro dates, a self-insured retention type with an int
 * value, a decimal CoInsPct, an int RtgFac, two decimal rates, and a blanket limitation indicator
 * with its percentage.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlCoverageSupplementRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? BlanketNo { get; set; }
    [DataMember] public string CovSubCd { get; set; }
    [DataMember] public DateTime? CurRetroDt { get; set; }
    [DataMember] public string SelfInsRetentionTcd { get; set; }
    /// <summary>
    /// SelfInsRetentionVal and RtgFac are both int?, so neither can hold a fractional value.
    /// </summary>
    [DataMember] public int? SelfInsRetentionVal { get; set; }
    [DataMember] public string FootNoteInd { get; set; }
    [DataMember] public decimal? CoInsPct { get; set; }
    [DataMember] public DateTime? ProposedRetroDt { get; set; }
    [DataMember] public int? RtgFac { get; set; }
    [DataMember] public string RptPeriodCd { get; set; }
    [DataMember] public string SubjectOptionsTitleCd { get; set; }
    [DataMember] public decimal? PremOpRt { get; set; }
    [DataMember] public decimal? ProdRt { get; set; }
    [DataMember] public string BlanketLimitationInd { get; set; }
    [DataMember] public decimal? BlanketLimitationPct { get; set; }
  }
}
