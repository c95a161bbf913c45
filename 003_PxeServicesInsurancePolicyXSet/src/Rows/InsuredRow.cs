/*
 * Holds details about one insured, such as agency keys, signature data and member count, as a
 * serializable data contract with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class InsuredRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string InsTcd { get; set; }
    [DataMember] public string CompanyKey { get; set; }
    /// <summary>
    /// A string here, while GlassSignScheduleRow types its AgencyKey as int?, so copying a value
    /// between the two needs an explicit conversion.
    /// </summary>
    [DataMember] public string AgencyKey { get; set; }
    [DataMember] public int? YrsKnownByAgent { get; set; }
    [DataMember] public DateTime? AgentKnownSinceDt { get; set; }
    [DataMember] public int? NumMembers { get; set; }
    [DataMember] public string SignatureInd { get; set; }
    [DataMember] public DateTime? SignatureDt { get; set; }
    [DataMember] public string RaceOrigin { get; set; }
  }
}
