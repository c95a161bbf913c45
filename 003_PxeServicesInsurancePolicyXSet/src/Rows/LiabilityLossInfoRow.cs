/*
 * Describes one liability loss entry by type, interest code, text descriptions and an estimated
 * amount, as a value-only data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class LiabilityLossInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string TypeCd { get; set; }
    [DataMember] public string InsInterestCd { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public string WhereSeenDesc { get; set; }
    [DataMember] public string WhenSeenDesc { get; set; }
    /// <summary>
    /// Decimal keeps amounts exact, with no rounding from binary floating point, and null when the
    /// payload has no estimate.
    /// </summary>
    [DataMember] public decimal? EstmAmt { get; set; }
  }
}
