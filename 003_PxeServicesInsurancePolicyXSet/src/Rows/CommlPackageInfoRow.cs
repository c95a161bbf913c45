/*
 * Holds a CommlPackageInfo record keyed by XSetID and LinkInd alone. It carries a description, LOB
 * and company codes, four decimal amounts, effective and rating dates, a GrpId and a short
 * NumLosses.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlPackageInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public string LOBCd { get; set; }
    [DataMember] public string LOBSubCd { get; set; }
    [DataMember] public decimal? CurTermAmt { get; set; }
    [DataMember] public string PMACd { get; set; }
    [DataMember] public string NAICCd { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public string CompanyProdCd { get; set; }
    [DataMember] public decimal? NetChangeAmt { get; set; }
    [DataMember] public decimal? NominalTermAmt { get; set; }
    [DataMember] public decimal? WrittenAmt { get; set; }
    [DataMember] public DateTime? RtDt { get; set; }
    [DataMember] public string GrpId { get; set; }
    /// <summary>
    /// NumLosses is short? here but int? in CommlPolicyInfoRow, so values above 32,767 fit there
    /// and not here.
    /// </summary>
    [DataMember] public short? NumLosses { get; set; }
  }
}
