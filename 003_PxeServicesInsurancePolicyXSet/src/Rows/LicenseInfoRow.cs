/*
 * Holds one driver license record with state, class, key dates, status and physical description,
 * as a value-only data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class LicenseInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string DrvLicenseNo { get; set; }
    [DataMember] public string StateCd { get; set; }
    [DataMember] public string LicenseClsCd { get; set; }
    /// <summary>
    /// LicensedDt, LicenseExpDt and FstLCSDt are stored on their own, and nothing enforces an order
    /// among them.
    /// </summary>
    [DataMember] public DateTime? LicensedDt { get; set; }
    [DataMember] public DateTime? LicenseExpDt { get; set; }
    [DataMember] public DateTime? FstLCSDt { get; set; }
    [DataMember] public string LicenseStatus { get; set; }
    /// <summary>
    /// Height and Weight are bare int? values with no unit carried in the row, so callers must
    /// agree on units.
    /// </summary>
    [DataMember] public int? Height { get; set; }
    [DataMember] public int? Weight { get; set; }
    [DataMember] public string HairColor { get; set; }
    [DataMember] public string EyeColor { get; set; }
  }
}
