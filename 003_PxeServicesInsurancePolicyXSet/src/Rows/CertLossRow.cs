/*
 * Holds a CertLoss record: XSetID, ParentXSETID and LinkInd, three descriptive strings and six
 * nullable decimal amount and deductible members.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CertLossRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string LossCauseCd { get; set; }
    [DataMember] public string LossCauseDesc { get; set; }
    [DataMember] public string LossDesc { get; set; }
    /// <summary>
    /// Each decimal? is independent, so a deductible can be set while its companion amount stays
    /// null, and nothing here ties them together.
    /// </summary>
    [DataMember] public decimal? ACVDeductibleAmt { get; set; }
    [DataMember] public decimal? AgreedAmt { get; set; }
    [DataMember] public decimal? AgreedDeductibleAmt { get; set; }
    [DataMember] public decimal? RCDeductibleAmt { get; set; }
    [DataMember] public decimal? StatedAmt { get; set; }
    [DataMember] public decimal? StatedDeductibleAmt { get; set; }
  }
}
