/*
 * Holds one reason code and description. ParentXSETID is a non-nullable int here, so an unset
 * parent serializes as 0 rather than nil.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CreditScoreReasonRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ReasonCd { get; set; }
    [DataMember] public string ReasonDesc { get; set; }
  }
}
