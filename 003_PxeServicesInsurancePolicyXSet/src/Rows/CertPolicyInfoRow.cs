/*
 * Data contract for a CertPolicyInfo record with XSetID, RefXSETID and LinkInd, policy identifiers
 * and codes as strings, three nullable dates, a decimal CurTermAmt and an AddInsInd string.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CertPolicyInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string CarrierId { get; set; }
    [DataMember] public string PolicyNo { get; set; }
    [DataMember] public string GrpId { get; set; }
    [DataMember] public string NAICCd { get; set; }
    [DataMember] public string LOBCd { get; set; }
    [DataMember] public string LOBSubCd { get; set; }
    [DataMember] public string InsType { get; set; }
    [DataMember] public string InsDesc { get; set; }
    /// <summary>
    /// InceptionDt, EffDt and ExpDt are separate DateTime? members, and this type enforces no order
    /// among them.
    /// </summary>
    [DataMember] public DateTime? InceptionDt { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public decimal? CurTermAmt { get; set; }
    [DataMember] public string AddInsInd { get; set; }
  }
}
