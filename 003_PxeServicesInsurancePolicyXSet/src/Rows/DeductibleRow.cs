/*
 * Data-contract record of one deductible entry: two type-code strings, an applies-to code, an
 * amount and a basis code. It connects to other rows only through its integer id fields.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class DeductibleRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string DeductibleTcd { get; set; }
    [DataMember] public string DeductibleAppliesToCd { get; set; }
    /// <summary>
    /// Seq is short?, so it holds -32768 to 32767 or null; nothing here keeps it unique or ordered
    /// among rows.
    /// </summary>
    [DataMember] public short? Seq { get; set; }
    [DataMember] public decimal? DeductibleAmt { get; set; }
    [DataMember] public string BasisCd { get; set; }
    [DataMember] public string DeductibleTcd2 { get; set; }
  }
}
