/*
 * Data-contract record of id fields plus three string codes. The strings are stored as given, with
 * no trimming, length or format check.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CrimeUnitAtRiskRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public string PlanCd { get; set; }
    [DataMember] public string CrimeClsCd { get; set; }
  }
}
