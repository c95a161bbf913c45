/*
 * Data contract for a ClaimsMadeInfo record with XSetID, ParentXSETID and LinkInd, three nullable
 * dates, an int DiscoveryPeriod with a decimal percentage and premium, and four indicator strings.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ClaimsMadeInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string UnLimitedPACInd { get; set; }
    [DataMember] public DateTime? CurRetroDt { get; set; }
    [DataMember] public DateTime? ProposedRetroDt { get; set; }
    [DataMember] public DateTime? UninterruptedCMCEDt { get; set; }
    [DataMember] public int? DiscoveryPeriod { get; set; }
    /// <summary>
    /// DiscoveryPct and DiscoveryPremAmt are stored separately, and this type does not derive one
    /// from the other.
    /// </summary>
    [DataMember] public decimal? DiscoveryPct { get; set; }
    [DataMember] public decimal? DiscoveryPremAmt { get; set; }
    [DataMember] public string RetroCovInd { get; set; }
    [DataMember] public string ClaimsMadeInd { get; set; }
    [DataMember] public string KnownAccExcludedInd { get; set; }
  }
}
