/*
 * Holds one motor vehicle report request or result, with driver identity, license, report type,
 * purpose, provider and dates, as a serializable data contract. Every member except XSetID is
 * nullable, and nothing is checked.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class MVReportRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string GrpUseCd { get; set; }
    [DataMember] public string VendorStatusCd { get; set; }
    [DataMember] public string DrvName { get; set; }
    [DataMember] public string DrvLicenseNo { get; set; }
    [DataMember] public string StateCd { get; set; }
    /// <summary>
    /// Numeric, not text, so the value carries no formatting such as leading zeros or separators.
    /// </summary>
    [DataMember] public decimal? DrvSSN { get; set; }
    [DataMember] public string DrvSexCd { get; set; }
    [DataMember] public DateTime? BirthDt { get; set; }
    [DataMember] public string MVRTcd { get; set; }
    [DataMember] public string MVRPurposeCd { get; set; }
    [DataMember] public string MVRProviderKey { get; set; }
    [DataMember] public DateTime? RptDt { get; set; }
    /// <summary>
    /// Kept as free text, so any duration or code passes through without being parsed.
    /// </summary>
    [DataMember] public string Turnaround { get; set; }
  }
}
