/*
 * Receipt or appraisal record under ParentXSETID with an amount, a date, a type code and a receipt
 * number. SalesRcptNo is text, so non-numeric or zero-padded numbers pass through unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SalesReceiptAppraisalRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ACORDAppraisalFrmInd { get; set; }
    [DataMember] public decimal? Amt { get; set; }
    [DataMember] public DateTime? SalesRcptAppraisalDt { get; set; }
    [DataMember] public string PhotoAvailableInd { get; set; }
    [DataMember] public string SalesRcptAppraisalTcd { get; set; }
    [DataMember] public string SalesRcptNo { get; set; }
  }
}
