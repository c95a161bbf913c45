/*
 * Describes, as a WCF data contract, one policy that IPolicies.SimpleSearch found, with its dates,
 * premium, people and company; PolicySearchResultList carries the results.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Insurance
{
  /// <summary>
  /// A policy that a search found, with its current version, client, line, people and company
  /// </summary>
  [DataContract]
  public class PolicySearchResult
  {
    [DataMember] public int PolicyID { get; set; }
    [DataMember] public int PolTrackingID { get; set; }
    [DataMember] public string SortName { get; set; }
    [DataMember] public string ClientName { get; set; }
    [DataMember] public string PolicyNo { get; set; }
    [DataMember] public string LOBCd { get; set; }
    [DataMember] public string PolicyStatus { get; set; }
    [DataMember] public DateTime EffDt { get; set; }
    [DataMember] public DateTime ExpDt { get; set; }
    /// <summary>
    /// Decimal keeps the premium exact in cents, without the rounding of float or double.
    /// </summary>
    [DataMember] public decimal PremiumAmt { get; set; }
    [DataMember] public string Producer { get; set; }
    [DataMember] public string CSR { get; set; }
    [DataMember] public string Company { get; set; }
    [DataMember] public int ClientProfileID { get; set; }
  }

  /// <summary>
  /// Gives the search results a collection data contract of their own, which IPolicies.SimpleSearch
  /// returns.
  /// </summary>
  [CollectionDataContract]
  public class PolicySearchResultList : List<PolicySearchResult> { }
}
