/*
 * Describes one liability type entry by type, interest, liability type and free-text descriptions,
 * as a serializable data contract. Every member except XSetID is nullable, and no member is
 * checked against another.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class LiabilityTypeInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string Type { get; set; }
    [DataMember] public string InsInterestCd { get; set; }
    [DataMember] public string LiabType { get; set; }
    [DataMember] public string WhereSeenDesc { get; set; }
    [DataMember] public string OtherLiabDesc { get; set; }
  }
}
