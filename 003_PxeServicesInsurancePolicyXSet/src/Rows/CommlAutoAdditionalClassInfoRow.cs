/*
 * Holds a CommlAutoAdditionalClassInfo record: XSetID, ParentXSETID and LinkInd, an AddClsCd
 * string and three nullable int counts, NumDays, NumIndividualsCovered and NumVeh.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlAutoAdditionalClassInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string AddClsCd { get; set; }
    [DataMember] public int? NumDays { get; set; }
    [DataMember] public int? NumIndividualsCovered { get; set; }
    [DataMember] public int? NumVeh { get; set; }
  }
}
