/*
 * Holds one flat record of codes, a company name, a policy number, a date range, a total amount
 * and a participation percentage as a data contract whose members serialize under their property
 * names.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlPropertyOtherInsRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string SubjectInsCd { get; set; }
    [DataMember] public string CovCD { get; set; }
    [DataMember] public string NAICCD { get; set; }
    [DataMember] public string CompanyName { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    /// <summary>
    /// TotalCovAmt is a whole-number int? here, unlike the decimal? amounts in other rows.
    /// </summary>
    [DataMember] public int? TotalCovAmt { get; set; }
    [DataMember] public short? ParticipationPct { get; set; }
    [DataMember] public string BasisCd { get; set; }
    [DataMember] public string PolicyNo { get; set; }
  }
}
