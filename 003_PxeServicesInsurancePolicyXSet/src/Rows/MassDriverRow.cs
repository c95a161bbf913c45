/*
 * Holds extra driver data: two owner indicators, two use percentages and three first-license
 * dates, as a value-only data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class MassDriverRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSetId { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string OwnerAuto1Ind { get; set; }
    [DataMember] public string OwnerAuto2Ind { get; set; }
    /// <summary>
    /// UsePct1 and UsePct2 are strings, so they are not parsed as numbers and nothing checks that
    /// they stay within 0 to 100.
    /// </summary>
    [DataMember] public string UsePct1 { get; set; }
    [DataMember] public string UsePct2 { get; set; }
    [DataMember] public DateTime? FirstLicMADt { get; set; }
    [DataMember] public DateTime? FirstLicOtherDt { get; set; }
    [DataMember] public DateTime? FirstLicCycleDt { get; set; }
  }
}
