/*
 * Holds business hours, an average staff count, deposit codes and indicators, receipts and a
 * property value as a flat data contract keyed by XSetID, with three nullable ID members.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CrimeInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    /// <summary>
    /// Business hours are DateTime? here, so a time of day travels with a date part; the same-named
    /// members in CommlSubLocationRow are strings.
    /// </summary>
    [DataMember] public DateTime? BusinessHrStartTime { get; set; }
    [DataMember] public DateTime? BusinessHrCloseTime { get; set; }
    [DataMember] public short? AvgNumEmp { get; set; }
    [DataMember] public string CheckStampedInd { get; set; }
    [DataMember] public string DepositFreqCD { get; set; }
    [DataMember] public string NightDepositInd { get; set; }
    [DataMember] public decimal? AnnGrsRcptAmt { get; set; }
    [DataMember] public string PropertyDesc { get; set; }
    [DataMember] public decimal? MaxPropertyValAmt { get; set; }
    [DataMember] public string DoorLockCd { get; set; }
  }
}
