/*
 * Holds one vehicle filing record as a flat data contract: two authority codes, a base state code,
 * two integer docket numbers and an indicator. It has XSetID and LinkInd but no parent or
 * reference ID member.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlVehicleFilingRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string AuthorityTypeCargoCd { get; set; }
    [DataMember] public string AuthorityTypeLiabCd { get; set; }
    [DataMember] public string BaseStateCd { get; set; }
    [DataMember] public int? CargoDocketNo { get; set; }
    [DataMember] public string DOTRtgAppliesInd { get; set; }
    [DataMember] public int? LiabDocketNo { get; set; }
  }
}
