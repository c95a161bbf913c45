/*
 * Holds a ClaimPayment record with XSetID, RefXSETID and LinkInd. It carries an issued date and
 * draft and account numbers stored as strings, which keeps leading zeros. It also holds a nullable
 * decimal Amt, payer and payee text, a payment method code and LOBCd.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ClaimPaymentRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public DateTime? IssuedDt { get; set; }
    [DataMember] public string DraftNo { get; set; }
    [DataMember] public string AcctNo { get; set; }
    [DataMember] public decimal? Amt { get; set; }
    [DataMember] public string PaidBy { get; set; }
    [DataMember] public string PaidTo { get; set; }
    [DataMember] public string MethodPymtCd { get; set; }
    [DataMember] public string LOBCd { get; set; }
  }
}
