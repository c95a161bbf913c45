/*
 * Holds the parts shared by client summaries: the profile key and name, plus lists of individuals,
 * policies and claims typed by nested contracts. ClientSummary and ClientSummaryWithDocTree derive
 * from it, so a member added here reaches both on the wire. The constructor creates the three
 * lists empty, so code that builds a summary can add to them at once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A client with its individuals, policies and claims
  /// </summary>
  [DataContract]
  public class ClientSummaryBase
  {
    /// <summary>
    /// A base constructor runs before a derived one, so ClientSummary and ClientSummaryWithDocTree
    /// can rely on these lists existing.
    /// </summary>
    public ClientSummaryBase()
    {
      Individuals = new List<Individual>();
      Policies = new List<Policy>();
      Claims = new List<Claim>();
    }

    [DataMember]
    public int ProfileID { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public List<Individual> Individuals { get; set; }

    [DataMember]
    public List<Policy> Policies { get; set; }

    [DataMember]
    public List<Claim> Claims { get; set; }

    /// <summary>
    /// Each nested type carries a HasComment flag next to its own fields.
    /// </summary>
    [DataContract]
    public class Individual
    {
      [DataMember]
      public int ProfileID { get; set; }

      [DataMember]
      public string Name { get; set; }

      [DataMember]
      public string Phone { get; set; }

      [DataMember]
      public string Email { get; set; }

      [DataMember]
      public bool HasComment { get; set; }
    }

    /// <summary>
    /// ClientSummaryBase.Policy is a separate type from the top-level ClientPolicy and carries
    /// fewer fields, including CompanyLogo.
    /// </summary>
    [DataContract]
    public class Policy
    {
      [DataMember]
      public int PolicyID { get; set; }

      [DataMember]
      public string PolicyNo { get; set; }

      [DataMember]
      public string Status { get; set; }

      [DataMember]
      public DateTime EffDt { get; set; }

      [DataMember]
      public string LOBCd { get; set; }

      [DataMember]
      public string ProducerName { get; set; }

      [DataMember]
      public string CSRName { get; set; }

      [DataMember]
      public string CompanyLogo { get; set; }

      [DataMember]
      public bool HasComment { get; set; }
    }

    [DataContract]
    public class Claim
    {
      [DataMember]
      public int ClaimID { get; set; }

      [DataMember]
      public string ClaimNo { get; set; }

      [DataMember]
      public string Status { get; set; }

      [DataMember]
      public DateTime LossDt { get; set; }

      /// <summary>
      /// Claim names its policy by PolicyNo text, not by PolicyID.
      /// </summary>
      [DataMember]
      public string PolicyNo { get; set; }

      [DataMember]
      public bool HasComment { get; set; }
    }
  }
}
