/*
 * Carries a ClaimAdmin record with XSetID, RefXSETID and LinkInd. It holds report and case
 * numbers, an effective and expiry date pair, a self-insured indicator with its number, an agent
 * code and a SICCd.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ClaimAdminRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string InsRptNo { get; set; }
    [DataMember] public string OSHACaseNo { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public string SelfInsInd { get; set; }
    [DataMember] public string SelfInsNo { get; set; }
    [DataMember] public string AgentCdNo { get; set; }
    [DataMember] public string SICCd { get; set; }
  }
}
