/*
 * Serializable row with two short? number members, each limited to −32768 through 32767, and no
 * behavior, so a value such as 40000 won't fit.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AllLocUnitAtRiskRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string UnitAtRiskTCd { get; set; }
    [DataMember] public short? CompanyDrvNo { get; set; }
    [DataMember] public short? PrevLocNo { get; set; }
  }
}
