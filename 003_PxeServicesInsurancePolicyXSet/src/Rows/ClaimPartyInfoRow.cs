/*
 * Data contract for a ClaimPartyInfo record with XSetID, RefXSETID and LinkInd. It holds role and
 * location codes, relationship and use strings, several indicators, an int Age, injury and contact
 * text, a prepared date and a decimal TotalPaidAmt.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ClaimPartyInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ClaimsPartyRoleCd { get; set; }
    [DataMember] public string ClaimsPartyLocCd { get; set; }
    [DataMember] public string PartyTitle { get; set; }
    [DataMember] public string RelationToInsCd { get; set; }
    [DataMember] public string UsePurpose { get; set; }
    [DataMember] public string PermissionInd { get; set; }
    [DataMember] public string OperatorAtFaultInd { get; set; }
    /// <summary>
    /// Age is int? with no range check, so negative or very large values are stored as given.
    /// </summary>
    [DataMember] public int? Age { get; set; }
    [DataMember] public string InjuryDesc { get; set; }
    [DataMember] public string FatalInd { get; set; }
    [DataMember] public string WhereTakenDesc { get; set; }
    [DataMember] public string ActivityDesc { get; set; }
    [DataMember] public string ContactLoc { get; set; }
    [DataMember] public string ContactPeriod { get; set; }
    [DataMember] public string InitialTreatmentCd { get; set; }
    [DataMember] public DateTime? PreparedDt { get; set; }
    [DataMember] public string ContactInsInd { get; set; }
    [DataMember] public decimal? TotalPaidAmt { get; set; }
    /// <summary>
    /// PedestrianInd, InsVehInd and OtherVehInd are separate strings, so this type does not stop
    /// more than one being set at once.
    /// </summary>
    [DataMember] public string PedestrianInd { get; set; }
    [DataMember] public string InsVehInd { get; set; }
    [DataMember] public string OtherVehInd { get; set; }
    [DataMember] public string OtherDesc { get; set; }
  }
}
