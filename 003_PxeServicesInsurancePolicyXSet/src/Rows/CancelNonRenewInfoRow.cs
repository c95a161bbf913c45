/*
 * Holds a CancelNonRenewInfo record keyed only by XSetID and LinkInd, with no parent or reference
 * id. After these come string codes and indicators, two nullable dates, an int UnearnedFac and a
 * decimal ReturnPremAmt.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CancelNonRenewInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string BusinessPurposeTcd { get; set; }
    [DataMember] public string RequestorCd { get; set; }
    [DataMember] public string CancReasonCd { get; set; }
    [DataMember] public string CancEOCd { get; set; }
    [DataMember] public string CancTcd { get; set; }
    [DataMember] public DateTime? CancSentToEmployerDt { get; set; }
    [DataMember] public string SubjectToAuditInd { get; set; }
    /// <summary>
    /// Declared int?, so only whole numbers fit and a fractional value cannot be represented.
    /// </summary>
    [DataMember] public int? UnearnedFac { get; set; }
    [DataMember] public string SubjectToMinPremInd { get; set; }
    [DataMember] public DateTime? PolicyStatusDt { get; set; }
    [DataMember] public decimal? ReturnPremAmt { get; set; }
    [DataMember] public string PolicyStatusCd { get; set; }
  }
}
