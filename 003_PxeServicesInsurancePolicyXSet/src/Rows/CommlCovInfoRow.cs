/*
 * Carries a CommlCovInfo record made of generic numbered slots. It holds three TypeOf strings, six
 * decimal MiscFactor values, four IndustryCd strings, two YesNoInd strings and four NumVal
 * decimals, each paired with its own format-code string. It also has a short SeqNo, a generic date
 * with its DateTCd and an int BMRate.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlCovInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    /// <summary>
    /// This member is spelled ParentXSetID, not ParentXSETID as in the other parent-linked rows.
    /// Data contract member names are case-sensitive, so serialized data must use this exact
    /// casing.
    /// </summary>
    [DataMember] public int? ParentXSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string TypeOf1 { get; set; }
    [DataMember] public string TypeOf2 { get; set; }
    [DataMember] public string TypeOf3 { get; set; }
    [DataMember] public decimal? MiscFactor1 { get; set; }
    [DataMember] public decimal? MiscFactor2 { get; set; }
    [DataMember] public decimal? MiscFactor3 { get; set; }
    [DataMember] public decimal? MiscFactor4 { get; set; }
    [DataMember] public decimal? MiscFactor5 { get; set; }
    [DataMember] public decimal? MiscFactor6 { get; set; }
    [DataMember] public string IndustryCd1 { get; set; }
    [DataMember] public string IndustryCd2 { get; set; }
    [DataMember] public string IndustryCd3 { get; set; }
    /// <summary>
    /// SeqNo is short?, so it holds at most 32,767. Assigning 40,000 through an unchecked cast from
    /// int wraps it to -25,536.
    /// </summary>
    [DataMember] public short? SeqNo { get; set; }
    [DataMember] public DateTime? GenericDt { get; set; }
    [DataMember] public string DateTCd { get; set; }
    [DataMember] public string YesNoInd1 { get; set; }
    [DataMember] public string YesNoInd2 { get; set; }
    /// <summary>
    /// Each NumValNFmtCd string sits beside its NumValN decimal, and the pairing exists only in the
    /// names, with no check between them.
    /// </summary>
    [DataMember] public string NumVal1FmtCd { get; set; }
    [DataMember] public decimal? NumVal1 { get; set; }
    [DataMember] public string NumVal2FmtCd { get; set; }
    [DataMember] public decimal? NumVal2 { get; set; }
    [DataMember] public string NumVal3FmtCd { get; set; }
    [DataMember] public decimal? NumVal3 { get; set; }
    [DataMember] public string IndustryCd4 { get; set; }
    [DataMember] public string ReportingFormCd { get; set; }
    [DataMember] public string NumVal4FmtCd { get; set; }
    [DataMember] public decimal? NumVal4 { get; set; }
    [DataMember] public int? BMRate { get; set; }
  }
}
