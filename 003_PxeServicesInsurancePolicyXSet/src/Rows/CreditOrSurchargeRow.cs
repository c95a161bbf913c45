/*
 * Holds one entry of two codes, a date, an amount and a value format code as a flat data contract
 * keyed by XSetID, with three nullable integer ID members.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CreditOrSurchargeRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string CdtSurchargeCd { get; set; }
    [DataMember] public DateTime? CdtSurchargeDt { get; set; }
    [DataMember] public decimal? CdtSurchargeAmt { get; set; }
    [DataMember] public string SndCd { get; set; }
    [DataMember] public string ValueFormatCd { get; set; }
  }
}
