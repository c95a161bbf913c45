/*
 * Shared policy details referenced by RefXSETID and PKGRefXSETID, including receipt and payroll
 * figures, lock and smoke codes, a carrier and a contract expiry date.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SharedPolicyInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    /// <summary>
    /// AnnGrsRcptAmt and PayrollAmt are int? rather than decimal, so they hold whole values only,
    /// up to 2,147,483,647. ServiceRetailPct is a short.
    /// </summary>
    [DataMember] public int? AnnGrsRcptAmt { get; set; }
    [DataMember] public int? PayrollAmt { get; set; }
    [DataMember] public string CovToWallsCd { get; set; }
    [DataMember] public DateTime? HDContractExpDt { get; set; }
    [DataMember] public string DoorLockCd { get; set; }
    [DataMember] public string ProtDevSmokeCd { get; set; }
    [DataMember] public string BMCarrier { get; set; }
    [DataMember] public short? ServiceRetailPct { get; set; }
  }
}
