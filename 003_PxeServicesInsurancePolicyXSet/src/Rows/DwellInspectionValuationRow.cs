/*
 * Data-contract record of one dwelling inspection and valuation: style and system codes, areas and
 * counts, several dates and a set of cost amounts. It performs no calculation. Any relation
 * between amounts, such as a total versus its parts, holds only if whoever fills the row keeps it.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class DwellInspectionValuationRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Spelled PkgRefXSETID here, unlike PKGRefXSETID on sibling rows. Because DataMember has no
    /// Name, the serialized element name follows this exact casing.
    /// </summary>
    [DataMember] public int? PkgRefXSETID { get; set; }
    [DataMember] public string AirCondCd { get; set; }
    [DataMember] public string DwellStyleCd { get; set; }
    [DataMember] public string ConstStyleCd { get; set; }
    /// <summary>
    /// The dates are DateTime? and carry a time of day, and the serializer writes the full value,
    /// not just the date part.
    /// </summary>
    [DataMember] public DateTime? DwellValuationDt { get; set; }
    [DataMember] public decimal? EstmReplCostAmt { get; set; }
    [DataMember] public string EvaluationMethodCd { get; set; }
    [DataMember] public string GeneralShapeCd { get; set; }
    /// <summary>
    /// Areas, counts and Perimeter are int?, so fractional areas cannot be stored here, while the
    /// cost fields use decimal?.
    /// </summary>
    [DataMember] public int? GroundFlrArea { get; set; }
    [DataMember] public string HeatSrcPrimaryCd { get; set; }
    [DataMember] public string HeatSrcSupplementalCd { get; set; }
    [DataMember] public int? NumCorners { get; set; }
    [DataMember] public int? NumFamilies { get; set; }
    /// <summary>
    /// Despite its Num prefix this member is a string, so the story count arrives as a text code
    /// and is never checked as a number.
    /// </summary>
    [DataMember] public string NumStoriesInDwellingCd { get; set; }
    [DataMember] public int? TotalArea { get; set; }
    [DataMember] public string ValuationProviderCd { get; set; }
    [DataMember] public DateTime? InspectionDt { get; set; }
    [DataMember] public string InspectionRptSrcCd { get; set; }
    [DataMember] public decimal? MarketValAmt { get; set; }
    [DataMember] public DateTime? MarketValDt { get; set; }
    [DataMember] public string PhotographObtainedInd { get; set; }
    [DataMember] public int? Perimeter { get; set; }
    [DataMember] public decimal? BaseCostAmt { get; set; }
    [DataMember] public decimal? AddFeaturesAmt { get; set; }
    [DataMember] public decimal? ClsLocMultiplier { get; set; }
    [DataMember] public decimal? DepreciationAmt { get; set; }
    [DataMember] public decimal? TotalBuiltInsAmt { get; set; }
    [DataMember] public decimal? TotalLIAmt { get; set; }
    [DataMember] public string PatioFoundationInd { get; set; }
    [DataMember] public string BasementRecInd { get; set; }
    [DataMember] public string ResidenceCondCd { get; set; }
    [DataMember] public string InspectedBy { get; set; }
    [DataMember] public string ConstructionClsCd { get; set; }
    [DataMember] public decimal? AirCondCostAmt { get; set; }
    [DataMember] public DateTime? AgentInspectionDt { get; set; }
  }
}
