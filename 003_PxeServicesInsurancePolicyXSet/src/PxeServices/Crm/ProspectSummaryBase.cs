/*
 * Holds a prospect's profile key, name and type, plus lists of submissions and individuals typed
 * by nested contracts. ProspectSummary derives from it without adding members. The constructor
 * creates both lists empty, so code that builds a summary can add to them at once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A prospect with its submissions and individuals
  /// </summary>
  [DataContract]
  public class ProspectSummaryBase
  {
    /// <summary>
    /// Deserialization does not run this constructor, so lists missing from a received message stay
    /// null.
    /// </summary>
    public ProspectSummaryBase()
    {
      Submissions = new List<Submission>();
      Individuals = new List<Individual>();
    }

    [DataMember]
    public int ProfileID { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public string ProspectType { get; set; }

    [DataMember]
    public List<Submission> Submissions { get; set; }

    [DataMember]
    public List<Individual> Individuals { get; set; }

    [DataContract]
    public class Submission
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

      /// <summary>
      /// SubmissionID sits beside PolicyID, so each submission carries both keys.
      /// </summary>
      [DataMember]
      public int SubmissionID { get; set; }
    }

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

      /// <summary>
      /// ProspectID is an extra key that ClientSummaryBase.Individual does not have.
      /// </summary>
      [DataMember]
      public int ProspectID { get; set; }
    }
  }
}
