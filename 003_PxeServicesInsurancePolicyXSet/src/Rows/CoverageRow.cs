/*
 * Holds one coverage record as a flat data contract: a code and description, term and premium
 * amounts, a rate, percentages, dates, counts, a form number and its edition date. Each member is
 * a DataMember named after its property, and each member but XSetID is nullable.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CoverageRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? VRefXSETID { get; set; }
    /// <summary>
    /// Serializes as PkgRefXSETID in exactly that casing, which differs from the PKGRefXSETID
    /// element in sibling rows.
    /// </summary>
    [DataMember] public int? PkgRefXSETID { get; set; }
    [DataMember] public int? IterationNo { get; set; }
    [DataMember] public string CovCd { get; set; }
    [DataMember] public string CovDesc { get; set; }
    [DataMember] public decimal? CurTermAmt { get; set; }
    [DataMember] public decimal? CurTermPremAmt { get; set; }
    [DataMember] public decimal? NetChangeAmt { get; set; }
    [DataMember] public decimal? Rate { get; set; }
    [DataMember] public decimal? CoInsPct { get; set; }
    [DataMember] public decimal? DeductibleDiscPct { get; set; }
    /// <summary>
    /// ProcessingOrder is only stored; the type itself sorts or applies nothing by it.
    /// </summary>
    [DataMember] public int? ProcessingOrder { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public decimal? DiscSurchargePrem { get; set; }
    [DataMember] public string TerritoryCd { get; set; }
    /// <summary>
    /// NumOf1 to NumOf3 are three independent nullable counts, and this type gives them no fixed
    /// meaning.
    /// </summary>
    [DataMember] public int? NumOf1 { get; set; }
    [DataMember] public int? NumOf2 { get; set; }
    [DataMember] public int? NumOf3 { get; set; }
    [DataMember] public string YesNoInd { get; set; }
    [DataMember] public string RatingBasisCd { get; set; }
    [DataMember] public string FrmNo { get; set; }
    [DataMember] public DateTime? FrmEditionDt { get; set; }
    [DataMember] public string StatuatoryLimitsInd { get; set; }
    [DataMember] public string TypeOfCovCd { get; set; }
  }
}
