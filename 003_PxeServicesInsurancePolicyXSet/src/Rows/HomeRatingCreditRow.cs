/*
 * Carries one home rating credit code with its own id, a parent id and a link indicator, as a
 * plain serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class HomeRatingCreditRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSetId { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string HomeRtgCdtCd { get; set; }
  }
}
