/*
 * Holds one coverage code with a loss payment amount and deductible, as a serializable data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class LossPaymentRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string CovCd { get; set; }
    [DataMember] public decimal? LossPymtAmt { get; set; }
    /// <summary>
    /// An int?, while LossPymtAmt is decimal?, so this member cannot hold cents.
    /// </summary>
    [DataMember] public int? LossPymtDeductible { get; set; }
  }
}
