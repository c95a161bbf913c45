/*
 * Serializable row of independent auto-properties. Requirement codes and their dates, such as
 * PolicyRequiredCd and PolicyRequiredDt, are not kept in step here.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AdditionalInterestRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Nullable id values; a missing element leaves null, and nothing here checks their values.
    /// </summary>
    [DataMember] public int? VRefXSETID { get; set; }
    [DataMember] public int? PkgRefXSETID { get; set; }
    [DataMember] public string NodeName { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public int? InterestIDNo { get; set; }
    [DataMember] public string NatureInterestCd { get; set; }
    [DataMember] public int? InterestRank { get; set; }
    [DataMember] public string PayorInd { get; set; }
    [DataMember] public string PolicyFreqCd { get; set; }
    [DataMember] public string PolicyRequiredCd { get; set; }
    [DataMember] public DateTime? PolicyRequiredDt { get; set; }
    [DataMember] public string CertFreqCd { get; set; }
    [DataMember] public string CertRequiredCd { get; set; }
    [DataMember] public DateTime? CertRequiredDt { get; set; }
    [DataMember] public string BillFreqCd { get; set; }
    /// <summary>
    /// InformationalBilInd is spelled as it stands, and that spelling is the serialized element
    /// name.
    /// </summary>
    [DataMember] public string InformationalBilInd { get; set; }
    [DataMember] public string AcctNo { get; set; }
    [DataMember] public DateTime? InterestEndDt { get; set; }
  }
}
