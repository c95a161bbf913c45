/*
 * Carries a CommlAutoHiredInfo record keyed by XSetID, ParentXSETID and LinkInd. It holds two
 * parallel sets, Liab and PD, each with a decimal cost, a class code, a minimum indicator and a
 * decimal rate, plus day and vehicle counts and two more codes.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlAutoHiredInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public decimal? HiredLiabCostAmt { get; set; }
    [DataMember] public decimal? HiredPDCostAmt { get; set; }
    [DataMember] public string HiredLiabClsCd { get; set; }
    [DataMember] public string HiredPDClsCd { get; set; }
    [DataMember] public string HiredLiabMinInd { get; set; }
    [DataMember] public string HiredPDMinInd { get; set; }
    /// <summary>
    /// Rates and costs are stored as given, and no amount is computed from HiredLiabRt and
    /// HiredLiabCostAmt in this type.
    /// </summary>
    [DataMember] public decimal? HiredLiabRt { get; set; }
    [DataMember] public decimal? HiredPDRt { get; set; }
    [DataMember] public int? NumDays { get; set; }
    [DataMember] public int? NumVeh { get; set; }
    [DataMember] public string IfAnyRtgBasisInd { get; set; }
    [DataMember] public string CovIsCd { get; set; }
  }
}
