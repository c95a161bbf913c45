/*
 * Data contract for a Certificate record with XSetID, RefXSETID and LinkInd. It also holds an
 * issue date, identifiers such as PolicyNo, DocumentNo, ClientId, LeaseNo and LoanNo, indicator
 * strings, a CancDays count, effective and expiry dates, location data and free-text conditions.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CertificateRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public DateTime? CertIssueDt { get; set; }
    [DataMember] public string PolicyNo { get; set; }
    [DataMember] public string DocumentNo { get; set; }
    [DataMember] public string ClientId { get; set; }
    [DataMember] public string AddInsInd { get; set; }
    [DataMember] public string ContinueInd { get; set; }
    [DataMember] public string LossPayeeInd { get; set; }
    /// <summary>
    /// CancDays is int?, so a missing count stays null rather than 0, which keeps absent distinct
    /// from zero days.
    /// </summary>
    [DataMember] public int? CancDays { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public string LeaseNo { get; set; }
    [DataMember] public string LoanNo { get; set; }
    /// <summary>
    /// LocNo is numeric and LocDesc is text, and no link between the two is enforced.
    /// </summary>
    [DataMember] public int? LocNo { get; set; }
    [DataMember] public string LocDesc { get; set; }
    [DataMember] public DateTime? PriorEvidenceDt { get; set; }
    [DataMember] public string SpecialCondition { get; set; }
    [DataMember] public string OperationDesc { get; set; }
  }
}
