/*
 * Describes one personal-auto driver: type, relationship, occupation, training and discount codes
 * with their dates, assigned-risk, suspension and impairment data, and a reinstatement date. It is
 * a serializable data contract. All members except XSetID are nullable, and the indicators are
 * strings rather than bool. No member is derived from another.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PersDriverInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    /// <summary>
    /// Spelled ParentXSetId, unlike the ParentXSETID used in most rows, and XML element names are
    /// case-sensitive, so payloads must match this casing.
    /// </summary>
    [DataMember] public int? ParentXSetId { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string DrvTcd { get; set; }
    [DataMember] public string RelationshipTACd { get; set; }
    [DataMember] public string ResdCustodyInd { get; set; }
    [DataMember] public string OccupationClsCd { get; set; }
    [DataMember] public string DrvTrainingCd { get; set; }
    [DataMember] public string GoodStudentCd { get; set; }
    [DataMember] public string DistStudentInd { get; set; }
    [DataMember] public string DefensiveDrvCd { get; set; }
    [DataMember] public string MatureDrvInd { get; set; }
    [DataMember] public string RestrictedInd { get; set; }
    [DataMember] public string GoodDrvInd { get; set; }
    /// <summary>
    /// Each discount has its own start and expiry dates in separate members, such as GoodStudentDt
    /// with GoodStudentExpDt; nothing checks that an expiry comes after its start.
    /// </summary>
    [DataMember] public DateTime? GoodStudentDt { get; set; }
    [DataMember] public DateTime? DrvTCDt { get; set; }
    [DataMember] public DateTime? DefensiveDrvDt { get; set; }
    [DataMember] public DateTime? MatureDrvDt { get; set; }
    [DataMember] public DateTime? GoodStudentExpDt { get; set; }
    [DataMember] public DateTime? MatureDrvExpDt { get; set; }
    [DataMember] public DateTime? DefensiveDrvExpDt { get; set; }
    /// <summary>
    /// These indicators are strings, so any text is accepted, and callers must agree on the values
    /// they use.
    /// </summary>
    [DataMember] public string DrvAssignedRiskInd { get; set; }
    [DataMember] public string AssignedRiskReasonCd { get; set; }
    [DataMember] public string SuspendedRevokedInd { get; set; }
    [DataMember] public string SuspensionReasonCd { get; set; }
    [DataMember] public string PhysicallyImpairedInd { get; set; }
    /// <summary>
    /// Not checked against SuspendedRevokedInd, so the row can hold a date with any indicator
    /// value.
    /// </summary>
    [DataMember] public DateTime? ReinstatementDt { get; set; }
  }
}
