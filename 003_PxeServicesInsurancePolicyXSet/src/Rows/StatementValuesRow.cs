/*
 * Statement-of-values line referenced by RefXSETID and PKGRefXSETID. It holds subject, valuation
 * and class codes plus value, rate, premium and percentage decimals.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class StatementValuesRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public string SubjectInsCd { get; set; }
    [DataMember] public string ValuationCd { get; set; }
    [DataMember] public string ClsCd { get; set; }
    [DataMember] public string ItemDesc { get; set; }
    [DataMember] public decimal? ItemValAmt { get; set; }
    [DataMember] public decimal? Rate { get; set; }
    /// <summary>
    /// PremAmt is stored as given, and the contract does not compute it from ItemValAmt and Rate,
    /// so the three values can disagree.
    /// </summary>
    [DataMember] public decimal? PremAmt { get; set; }
    [DataMember] public decimal? CoInsPct { get; set; }
    /// <summary>
    /// NumDays is a nullable short.
    /// </summary>
    [DataMember] public short? NumDays { get; set; }
    [DataMember] public decimal? InflationGuardPct { get; set; }
    [DataMember] public string BlanketCovInd { get; set; }
  }
}
