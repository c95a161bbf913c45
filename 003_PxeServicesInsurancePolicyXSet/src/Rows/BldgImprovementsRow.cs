/*
 * Serializable row pairing each improvement code string with an int? year for exterior paint,
 * heating, plumbing, roofing, wiring and other. Each pair is set independently, so a code without
 * a year, or a year without a code, is accepted.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BldgImprovementsRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ExteriorPaintTcd { get; set; }
    [DataMember] public int? ExteriorPaintYr { get; set; }
    [DataMember] public string HeatingImprvCd { get; set; }
    [DataMember] public int? HeatingImprvYr { get; set; }
    /// <summary>
    /// The only DateTime? member, separate from HeatingImprvYr.
    /// </summary>
    [DataMember] public DateTime? HeatingLSDt { get; set; }
    [DataMember] public string PlumbingImprvCd { get; set; }
    [DataMember] public int? PlumbingImprvYr { get; set; }
    [DataMember] public string RoofingImprvCd { get; set; }
    [DataMember] public int? RoofingImprvYr { get; set; }
    [DataMember] public string WiringImprvCd { get; set; }
    [DataMember] public int? WiringImprvYr { get; set; }
    [DataMember] public string OtherImprvCd { get; set; }
    [DataMember] public int? OtherImprvYr { get; set; }
  }
}
