/*
 * Data-contract record carrying one code string and eight nullable decimal amounts alongside its
 * id fields. It has no logic, so every value is serialized exactly as the caller set it.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CrimeMoneySecuritiesRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string MoneyAndSecuritiesCovTCD { get; set; }
    /// <summary>
    /// Each amount is decimal?, so null marks an amount never supplied, which stays distinct from
    /// an explicit 0.
    /// </summary>
    [DataMember] public decimal? MoneyAmt { get; set; }
    [DataMember] public decimal? SecuritiesOTPAmt { get; set; }
    [DataMember] public decimal? CheckAmt { get; set; }
    [DataMember] public decimal? PayrollAmt { get; set; }
    [DataMember] public decimal? MoneyOvernightAmt { get; set; }
    [DataMember] public decimal? SecuritiesInBankAmt { get; set; }
    [DataMember] public decimal? MaxCashMessenger { get; set; }
  }
}
