/*
 * Question-and-answer row linked by RefXSETID and VRefXSETID, using the same QuestionCd, YesNoCd
 * and Explanation members as QuestionAnswerRow. That class uses ParentXSETID instead of RefXSETID
 * and adds PKGRefXSETID.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ProductCompletedOpsUWRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? VRefXSETID { get; set; }
    [DataMember] public string QuestionCd { get; set; }
    [DataMember] public string YesNoCd { get; set; }
    [DataMember] public string Explanation { get; set; }
  }
}
