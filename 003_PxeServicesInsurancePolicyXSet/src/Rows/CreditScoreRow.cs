/*
 * Holds one record of a reference number, a score, a date, a policy type code, a reason, a company
 * tier with its description, and person and company score strings, as a flat data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CreditScoreRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string CdtScoreRefNo { get; set; }
    /// <summary>
    /// CdtScore is a string, so this type applies no numeric range or comparison to it.
    /// </summary>
    [DataMember] public string CdtScore { get; set; }
    [DataMember] public DateTime? CdtScoreDt { get; set; }
    [DataMember] public string CdtScorePolicyTcd { get; set; }
    [DataMember] public string ReasonCd { get; set; }
    [DataMember] public string ReasonDesc { get; set; }
    [DataMember] public string CompanyCdtTier { get; set; }
    [DataMember] public string CompanyCdtTierDesc { get; set; }
    [DataMember] public string CdtScorePerson { get; set; }
    [DataMember] public string CdtScoreCompany { get; set; }
  }
}
