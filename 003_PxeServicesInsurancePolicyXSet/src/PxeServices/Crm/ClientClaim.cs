/*
 * Carries a claim with its loss, policy, reserve and payment figures and the employee and producer
 * names for display. It is a data contract whose every property is a data member, and
 * ClientClaimList is its list form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// One of the claims on a client's policies
  /// </summary>
  [DataContract]
  public class ClientClaim
  {
    [DataMember]
    public int ClaimID { get; set; }

    [DataMember]
    public string AgencyClaimCode { get; set; }

    [DataMember]
    public string CompanyClaimCode { get; set; }

    [DataMember]
    public string Status { get; set; }

    /// <summary>
    /// Each DateTime here is not nullable, so a missing date comes through as DateTime.MinValue.
    /// </summary>
    [DataMember]
    public DateTime LossDt { get; set; }

    [DataMember]
    public DateTime ReportedDt { get; set; }

    [DataMember]
    public string PolicyNo { get; set; }

    [DataMember]
    public DateTime PolicyEffDt { get; set; }

    [DataMember]
    public string NAICCode { get; set; }

    [DataMember]
    public string CauseOfLoss { get; set; }

    [DataMember]
    public string Catastrophe { get; set; }

    [DataMember]
    public string LossDescription { get; set; }

    /// <summary>
    /// The money amounts are decimal, so sums of them stay exact in base ten.
    /// </summary>
    [DataMember]
    public decimal ProbableLossAmt { get; set; }

    [DataMember]
    public decimal CompanyReserveAmt { get; set; }

    [DataMember]
    public decimal TotalPaymentAmt { get; set; }

    [DataMember]
    public string LOBCd { get; set; }

    [DataMember]
    public string ProducerName { get; set; }

    [DataMember]
    public DateTime LastUpdateDt { get; set; }

    [DataMember]
    public string LastUpdateEmployeeName { get; set; }

    /// <summary>
    /// ClientName is carried on each claim alongside the employee and producer names, all as
    /// display text rather than as ids.
    /// </summary>
    [DataMember]
    public string ClientName { get; set; }
  }

  [CollectionDataContract]
  public class ClientClaimList : List<ClientClaim>
  {
  }
}
