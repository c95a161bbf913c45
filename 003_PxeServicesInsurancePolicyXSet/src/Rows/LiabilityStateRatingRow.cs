/*
 * Holds one state's participating plan and retro rating plan codes with its ids, as a serializable
 * data contract holding only values.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class LiabilityStateRatingRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string StateCd { get; set; }
    [DataMember] public string ParticipatingPlanDescCd { get; set; }
    [DataMember] public string RetroRtgPlanCd { get; set; }
    /// <summary>
    /// A string despite its name, so it passes through as text, and nothing checks it as a number
    /// or a range.
    /// </summary>
    [DataMember] public string RetroRtgPlanYrs { get; set; }
  }
}
