/*
 * Holds one non-owned class and group code with a count and a percentage, as a value-only data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class NonOwnedInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string NonOwnedClsCd { get; set; }
    [DataMember] public string NonOwnedGrpTcd { get; set; }
    [DataMember] public int? NumNonOwned { get; set; }
    /// <summary>
    /// A decimal, so it can be fractional; nothing checks it against NumNonOwned or limits it to 0
    /// to 100.
    /// </summary>
    [DataMember] public decimal? NonOwnedPct { get; set; }
  }
}
