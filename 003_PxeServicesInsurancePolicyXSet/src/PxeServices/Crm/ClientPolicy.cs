/*
 * Carries one client policy row as a data contract: numbers, status, LOBCd, term dates, staff
 * names, premium, insured and company names, and last update. It comes with a list type that
 * service operations return.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// One of a client's policies
  /// </summary>
  [DataContract]
  public class ClientPolicy
  {
    [DataMember]
    public int PolicyID { get; set; }

    [DataMember]
    public int PolTrackingID { get; set; }

    [DataMember]
    public string PolicyNo { get; set; }

    [DataMember]
    public string Status { get; set; }

    [DataMember]
    public string LOBCd { get; set; }

    /// <summary>
    /// EffDt and ExpDt are non-nullable DateTime, so a policy without a date can't send null; the
    /// member keeps default(DateTime) unless something sets it.
    /// </summary>
    [DataMember]
    public DateTime EffDt { get; set; }

    [DataMember]
    public DateTime ExpDt { get; set; }

    [DataMember]
    public string ProducerName { get; set; }

    [DataMember]
    public string CSRName { get; set; }

    /// <summary>
    /// decimal keeps the premium exact in base ten; a binary floating type would round cents.
    /// </summary>
    [DataMember]
    public decimal FullTermPremium { get; set; }

    [DataMember]
    public string InsuredName { get; set; }

    [DataMember]
    public string CompanyName { get; set; }

    [DataMember]
    public string ActivityStatus { get; set; }

    [DataMember]
    public DateTime LastUpdateDt { get; set; }
  }

  [CollectionDataContract]
  public class ClientPolicyList : List<ClientPolicy>
  {
  }
}
