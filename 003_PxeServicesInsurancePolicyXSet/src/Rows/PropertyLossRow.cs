/*
 * Carries one property-loss record linked by RefXSETID. It holds free-text location, reporting and
 * description fields, a cause code, a kind code and a nullable decimal ProbableIncurredAmt.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PropertyLossRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string LossLocDesc { get; set; }
    [DataMember] public string ReportedTo { get; set; }
    [DataMember] public string LossDesc { get; set; }
    [DataMember] public string LossCauseCd { get; set; }
    [DataMember] public decimal? ProbableIncurredAmt { get; set; }
    [DataMember] public string LossKindCd { get; set; }
  }
}
