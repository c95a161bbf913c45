/*
 * One XSET table row as a data contract, registered for serialization by XSetTableBase.KnownTypes;
 * most of its members are nullable dates and free-text strings.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class WorkCompLossRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public DateTime? IncidentDt { get; set; }
    /// <summary>
    /// An int? kept apart from IncidentDt, so the date and this value travel as two separate
    /// members.
    /// </summary>
    [DataMember] public int? IncidentTime { get; set; }
    /// <summary>
    /// The property name, as spelled, is the serialized member name; renaming it leaves data
    /// written under the old name unread.
    /// </summary>
    [DataMember] public DateTime? LastWokDt { get; set; }
    [DataMember] public DateTime? EmployerNotifiedDt { get; set; }
    [DataMember] public DateTime? DisabilityStartDt { get; set; }
    [DataMember] public string InjuryDesc { get; set; }
    [DataMember] public string PartAffected { get; set; }
    [DataMember] public string OnPremisesInd { get; set; }
    [DataMember] public string MatlHandledDesc { get; set; }
    [DataMember] public string ActivityDesc { get; set; }
    [DataMember] public string ProcessDesc { get; set; }
    [DataMember] public string IncidentDesc { get; set; }
    [DataMember] public DateTime? EstmReturnedDt { get; set; }
    [DataMember] public DateTime? ReturnedDt { get; set; }
    [DataMember] public DateTime? DemiseDt { get; set; }
    [DataMember] public string SafetyInd { get; set; }
    [DataMember] public string SafetyUseInd { get; set; }
    [DataMember] public string CompensableInd { get; set; }
    [DataMember] public string InjuryCauseCd { get; set; }
    [DataMember] public string InjuredDeathInd { get; set; }
    [DataMember] public string ReportedBy { get; set; }
    /// <summary>
    /// A string, so any text passes through without a format check.
    /// </summary>
    [DataMember] public string WorkTelNo { get; set; }
    [DataMember] public string Position { get; set; }
    [DataMember] public DateTime? SignedDt { get; set; }
    [DataMember] public DateTime? AdminNotifiedDt { get; set; }
  }
}
