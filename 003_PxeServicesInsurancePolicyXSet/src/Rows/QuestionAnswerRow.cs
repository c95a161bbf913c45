/*
 * One question-and-answer row under ParentXSETID that also carries VRefXSETID and PKGRefXSETID.
 * Each answer is a QuestionCd with a string YesNoCd and a free-text Explanation, all nullable.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class QuestionAnswerRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? VRefXSETID { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string QuestionCd { get; set; }
    [DataMember] public string YesNoCd { get; set; }
    [DataMember] public string Explanation { get; set; }
  }
}
