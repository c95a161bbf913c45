/*
 * State coverage row under ParentXSETID, made of string indicator and code members plus two rating
 * decimals.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class StateCoverageInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string CondCd { get; set; }
    [DataMember] public string ECDivision { get; set; }
    [DataMember] public string SeaCoastBeachRtInd { get; set; }
    [DataMember] public string HabitationalRtInd { get; set; }
    [DataMember] public string NearICWInd { get; set; }
    [DataMember] public string MineSubsidenceConstType { get; set; }
    [DataMember] public string DoctorsOfficeInd { get; set; }
    [DataMember] public string SinkHoleCovInd { get; set; }
    /// <summary>
    /// KeyRt and KeyRtPct are nullable decimals, while LossCostMultiplier is a string, so the
    /// contract does not check its numeric format.
    /// </summary>
    [DataMember] public decimal? KeyRt { get; set; }
    [DataMember] public decimal? KeyRtPct { get; set; }
    [DataMember] public string LossCostMultiplier { get; set; }
  }
}
