/*
 * Underlying-policy row referenced by RefXSETID and PKGRefXSETID. It holds coverage and policy
 * type codes, a company name, a policy number, and nullable effective and expiration dates.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SCAPUnderlyingInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    /// <summary>
    /// LinkInd is declared before RefXSETID here, but because no Order is set, the serialized order
    /// is alphabetical either way.
    /// </summary>
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string CovTcd { get; set; }
    [DataMember] public string CompanyName { get; set; }
    [DataMember] public string PolicyNo { get; set; }
    [DataMember] public string GLPolicyTcd { get; set; }
    [DataMember] public DateTime? PolicyEffDt { get; set; }
    [DataMember] public DateTime? PolicyExpDt { get; set; }
  }
}
