/*
 * Data-contract record of one filing under a parent id: five code strings, an original date and a
 * byte? term.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class FinancialResponsibilityRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string FilingCd { get; set; }
    [DataMember] public string FilingTcd { get; set; }
    [DataMember] public string FilingStatusCd { get; set; }
    [DataMember] public string FilingStateCd { get; set; }
    [DataMember] public string FilingReasonCd { get; set; }
    [DataMember] public DateTime? FilingOriginalDt { get; set; }
    /// <summary>
    /// FilingTerm is byte?, so terms from 0 to 255 fit; the term's unit is not recorded here.
    /// </summary>
    [DataMember] public byte? FilingTerm { get; set; }
  }
}
