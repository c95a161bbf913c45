/*
 * Carries a CertSpecial record with XSetID, RefXSETID and LinkInd. It holds several limit
 * indicators as strings, two integer counts, an excess deductible indicator with its decimal
 * amount, and policy number, type and date fields.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CertSpecialRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string GLPolicyLimitInd { get; set; }
    [DataMember] public string GLProjLimitInd { get; set; }
    [DataMember] public string GLLocLimitInd { get; set; }
    [DataMember] public string GarageAnyAutoInd { get; set; }
    /// <summary>
    /// GarageAutoOtherAcc and GarageAutoOtherAggr are int?, unlike the decimal amounts, so they
    /// hold whole values up to 2,147,483,647.
    /// </summary>
    [DataMember] public int? GarageAutoOtherAcc { get; set; }
    [DataMember] public int? GarageAutoOtherAggr { get; set; }
    [DataMember] public string WCStatutoryLimitsInd { get; set; }
    [DataMember] public string OtherInd { get; set; }
    [DataMember] public string ExcessDeductibleInd { get; set; }
    /// <summary>
    /// ExcessDeductibleAmt is not tied to ExcessDeductibleInd by this class, so either can be set
    /// on its own.
    /// </summary>
    [DataMember] public decimal? ExcessDeductibleAmt { get; set; }
    [DataMember] public string InsType { get; set; }
    [DataMember] public string PolicyNo { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public string OtherLimits { get; set; }
  }
}
