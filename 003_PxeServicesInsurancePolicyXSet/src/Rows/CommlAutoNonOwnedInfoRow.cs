/*
 * Holds a CommlAutoNonOwnedInfo record: XSetID, ParentXSETID and LinkInd, then three indicator
 * strings, each null when absent from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlAutoNonOwnedInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string IndividualLFEInd { get; set; }
    [DataMember] public string IndividualLFVInd { get; set; }
    [DataMember] public string SocialServiceAgencyInd { get; set; }
  }
}
