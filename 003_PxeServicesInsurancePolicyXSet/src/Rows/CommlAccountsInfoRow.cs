/*
 * Carries a CommlAccountsInfo record keyed only by XSetID and LinkInd. It holds two decimal
 * totals, coverage and lock codes, an indicator, a carrier name, a decimal InstallationPct and an
 * ExpDt.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlAccountsInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public decimal? AnnSalesAmt { get; set; }
    [DataMember] public decimal? TotalPayrollAmt { get; set; }
    [DataMember] public string CovToWallCd { get; set; }
    [DataMember] public string OffPremisesExposureInd { get; set; }
    [DataMember] public string DoorLockTcd { get; set; }
    [DataMember] public string BANDMCarrierName { get; set; }
    [DataMember] public decimal? InstallationPct { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
  }
}
