/*
 * Data-contract record of one liability classification: subline, class and territory codes, a
 * description, exposure text, premium basis and two rates.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class GeneralLiabilityClassificationRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public string SublineCd { get; set; }
    [DataMember] public string ClsCd { get; set; }
    [DataMember] public string ClsCdDesc { get; set; }
    /// <summary>
    /// Exposure is a string, so a numeric exposure arrives as text and is never parsed here.
    /// </summary>
    [DataMember] public string Exposure { get; set; }
    [DataMember] public string TerritoryCd { get; set; }
    [DataMember] public string StateCd { get; set; }
    [DataMember] public int? InterestIdNo { get; set; }
    [DataMember] public string PremBasisCd { get; set; }
    [DataMember] public string AlternateWordingCd { get; set; }
    [DataMember] public string SuffixCd { get; set; }
    /// <summary>
    /// PremOpRt and ProdRt are separate decimal? rates, and the row computes no premium from them
    /// or from Exposure.
    /// </summary>
    [DataMember] public decimal? PremOpRt { get; set; }
    [DataMember] public decimal? ProdRt { get; set; }
    [DataMember] public string IfAnyRtgBasisInd { get; set; }
    [DataMember] public int? HazardNo { get; set; }
  }
}
