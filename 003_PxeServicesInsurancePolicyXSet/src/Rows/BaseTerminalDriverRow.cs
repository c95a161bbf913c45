/*
 * Serializable driver row of flat nullable fields. State codes, indicators and the class code are
 * unchecked strings, and nothing here checks the date or the driver numbers.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BaseTerminalDriverRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string TerminalNo { get; set; }
    [DataMember] public string MjrDrivingStateCd { get; set; }
    [DataMember] public string ResdStateCd { get; set; }
    /// <summary>
    /// DateTime?, which stays null when no date is sent.
    /// </summary>
    [DataMember] public DateTime? HiredDt { get; set; }
    [DataMember] public int? SurchargeFac { get; set; }
    [DataMember] public int? CommlExperience { get; set; }
    [DataMember] public string DriveOtherCarInd { get; set; }
    [DataMember] public string WidenedPIPAppliesInd { get; set; }
    [DataMember] public string ExcludedInd { get; set; }
    [DataMember] public string ClsCd { get; set; }
    /// <summary>
    /// AgencyDrvNo and CompanyDrvNo are two separate driver numbers, each set on its own; neither
    /// is derived from the other.
    /// </summary>
    [DataMember] public int? AgencyDrvNo { get; set; }
    [DataMember] public int? CompanyDrvNo { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public string IntlDrvLic { get; set; }
    [DataMember] public int? VehPrincipalDrv { get; set; }
  }
}
