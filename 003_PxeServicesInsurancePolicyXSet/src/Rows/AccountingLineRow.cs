/*
 * Serializable accounting row with decimal? amounts; nothing here computes NetAmt or CommissionAmt
 * from GrossAmt, so each is set on its own.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AccountingLineRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string TransactionTcd { get; set; }
    [DataMember] public decimal? GrossAmt { get; set; }
    /// <summary>
    /// CommistionRate is spelled as it stands, and that spelling is the wire name.
    /// </summary>
    [DataMember] public decimal? CommistionRate { get; set; }
    [DataMember] public decimal? CommissionAmt { get; set; }
    [DataMember] public decimal? NetAmt { get; set; }
    [DataMember] public DateTime? AccountingDt { get; set; }
  }
}
