/*
 * Additional-insured row referenced by RefXSETID. It carries RelationShipInd, PropertyCovInd,
 * LiabCovInd, OccupancyInd and InterestCd, all nullable strings serialized as nil when unset.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class TexasAdditionalInsuredRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string RelationShipInd { get; set; }
    [DataMember] public string PropertyCovInd { get; set; }
    [DataMember] public string LiabCovInd { get; set; }
    [DataMember] public string OccupancyInd { get; set; }
    [DataMember] public string InterestCd { get; set; }
  }
}
