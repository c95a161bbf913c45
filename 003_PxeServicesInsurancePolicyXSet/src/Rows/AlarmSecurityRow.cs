/*
 * Serializable row of alarm and security fields as flat nullable members with no logic. Indicators
 * and codes are free strings, and counts are int?. Combinations such as a certificate number
 * without its dates are accepted.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AlarmSecurityRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Each Cd, Tcd and Ind member is an unchecked string, so any text passes through unchanged.
    /// </summary>
    [DataMember] public string AlarmDescCd { get; set; }
    [DataMember] public string AlarmTcd { get; set; }
    [DataMember] public string BulletRETcd { get; set; }
    [DataMember] public string CentralStationInd { get; set; }
    /// <summary>
    /// ULCertExpDt and ULCertIssueDt are set independently, and nothing here orders the issue date
    /// before the expiry.
    /// </summary>
    [DataMember] public DateTime? ULCertExpDt { get; set; }
    [DataMember] public string DtsOnSurvInd { get; set; }
    [DataMember] public string LineSecurityInd { get; set; }
    [DataMember] public string LocalGongInd { get; set; }
    [DataMember] public string MaintContractInd { get; set; }
    [DataMember] public string MonitoredSurvInd { get; set; }
    /// <summary>
    /// int? counts: null means no value was sent, which differs from an explicit 0.
    /// </summary>
    [DataMember] public int? NumGuards { get; set; }
    [DataMember] public int? NumWatchPersons { get; set; }
    [DataMember] public string FireProtCd { get; set; }
    [DataMember] public string PoliceFireConnCd { get; set; }
    [DataMember] public string ProtClsGradeCd { get; set; }
    [DataMember] public string ProtExtentCd { get; set; }
    [DataMember] public string RecordedSurvInd { get; set; }
    [DataMember] public string RecordingArchivedInd { get; set; }
    [DataMember] public int? RecordingDuration { get; set; }
    [DataMember] public string RemoteSurvInd { get; set; }
    [DataMember] public string RemoteSurvTcd { get; set; }
    [DataMember] public string ULCertNo { get; set; }
    [DataMember] public string WatchPersonsFacCd { get; set; }
    [DataMember] public string WithKeysInd { get; set; }
    [DataMember] public string AlarmCovAreaCd { get; set; }
    [DataMember] public DateTime? ULCertIssueDt { get; set; }
    [DataMember] public int? NumHoldUpButtons { get; set; }
    [DataMember] public string AccessibleOPDesc { get; set; }
    [DataMember] public string OtherDesc { get; set; }
    [DataMember] public string PremisesEPCd { get; set; }
    [DataMember] public string InstalledBy { get; set; }
    [DataMember] public string BuildingSection { get; set; }
    /// <summary>
    /// decimal? keeps a value such as 0.125 exactly.
    /// </summary>
    [DataMember] public decimal? FireContentsRt { get; set; }
    [DataMember] public string RespondingCompany { get; set; }
    [DataMember] public string Manufacturer { get; set; }
    /// <summary>
    /// short? holds −32768 to 32767; SeqNo is the only short member in this row, and the other
    /// numbers are int? or decimal?.
    /// </summary>
    [DataMember] public short? SeqNo { get; set; }
    [DataMember] public string InstallationTCd { get; set; }
  }
}
