/*
 * Extends ClientSummaryBase with a client's contact details, assigned staff, type, status,
 * balances by period, billing settings, sales figures, open items and extra contact entries. Three
 * nested contracts describe one balance period, one open item and one extra contact entry. The
 * base constructor runs first and creates the individual, policy and claim lists. This constructor
 * then creates the other three, so a newly built summary holds six empty lists rather than nulls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A client's profile, accounts, open items, policies, claims, further phones and individuals
  /// </summary>
  [DataContract]
  public class ClientSummary : ClientSummaryBase
  {
    /// <summary>
    /// DataContractSerializer does not call constructors when it deserializes, so on the receiving
    /// side these lists are null if the message leaves them out.
    /// </summary>
    public ClientSummary()
    {
      BalancePeriods = new List<BalancePeriod>();
      OpenItems = new List<OpenItem>();
      AdditionalContactInfos = new List<ContactInfo>();
    }

    [DataMember]
    public PostalAddress Address { get; set; }

    [DataMember]
    public string Phone { get; set; }

    [DataMember]
    public string Fax { get; set; }

    [DataMember]
    public string Email { get; set; }

    [DataMember]
    public string WebSite { get; set; }

    [DataMember]
    public string ProducerName { get; set; }

    [DataMember]
    public string CSRName { get; set; }

    [DataMember]
    public string AccountingContactName { get; set; }

    [DataMember]
    public string ClientType { get; set; }

    [DataMember]
    public string ClientStatus { get; set; }

    [DataMember]
    public DateTime ClientSinceDt { get; set; }

    [DataMember]
    public List<BalancePeriod> BalancePeriods { get; set; }

    [DataMember]
    public string ReceivableTerms { get; set; }

    /// <summary>
    /// GenerateFinanceCharges and PrintMonthlyStatements travel as text, not bool, so readers
    /// compare string values.
    /// </summary>
    [DataMember]
    public string GenerateFinanceCharges { get; set; }

    [DataMember]
    public string PrintMonthlyStatements { get; set; }

    /// <summary>
    /// The four sales totals are decimal, so amounts stay exact in base ten.
    /// </summary>
    [DataMember]
    public decimal SalesAgencyBillYTD { get; set; }

    [DataMember]
    public decimal SalesDirectBillYTD { get; set; }

    [DataMember]
    public decimal SalesAgencyBillFuture { get; set; }

    [DataMember]
    public decimal SalesDirectBillFuture { get; set; }

    [DataMember]
    public List<OpenItem> OpenItems { get; set; }

    [DataMember]
    public List<ContactInfo> AdditionalContactInfos { get; set; }

    /// <summary>
    /// BalancePeriod pairs a Label with a Balance and an IsOverdue flag; periods come in whatever
    /// order the list holds them.
    /// </summary>
    [DataContract]
    public class BalancePeriod
    {
      [DataMember]
      public string Label { get; set; }

      [DataMember]
      public decimal Balance { get; set; }

      [DataMember]
      public bool IsOverdue { get; set; }
    }

    /// <summary>
    /// OpenItem points to a note by NoteID and carries its reminder date, title and last update.
    /// </summary>
    [DataContract]
    public class OpenItem
    {
      [DataMember]
      public int NoteID { get; set; }

      [DataMember]
      public DateTime ReminderDt { get; set; }

      [DataMember]
      public string NoteTitle { get; set; }

      [DataMember]
      public DateTime LastUpdateDt { get; set; }
    }

    /// <summary>
    /// ContactInfo holds one further contact entry as Type, Contact and Description text.
    /// </summary>
    [DataContract]
    public class ContactInfo
    {
      [DataMember]
      public string Type { get; set; }

      [DataMember]
      public string Contact { get; set; }

      [DataMember]
      public string Description { get; set; }
    }
  }
}
