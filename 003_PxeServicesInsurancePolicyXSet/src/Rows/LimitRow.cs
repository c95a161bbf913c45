/*
 * Holds one limit entry with its applies-to code, sequence, valuation type, amount and factor, as
 * a serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class LimitRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string LimitAppliesToCd { get; set; }
    /// <summary>
    /// A short?, so only -32,768 to 32,767 fits, and deserializing a larger number fails.
    /// </summary>
    [DataMember] public short? Seq { get; set; }
    [DataMember] public string ValuationTcd { get; set; }
    [DataMember] public decimal? LimitAmt { get; set; }
    [DataMember] public decimal? LimitFac { get; set; }
  }
}
