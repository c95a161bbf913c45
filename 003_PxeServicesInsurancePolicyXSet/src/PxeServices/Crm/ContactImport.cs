/*
 * Gathers one profile's full name, its primary, business, fax and mobile numbers, and up to three
 * e-mail addresses into a data contract. ImportContacts in the client, contact and individual
 * service contracts all return its list type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A profile's name with its phones and e-mail addresses, for an address book
  /// </summary>
  [DataContract]
  public class ContactImport
  {
    /// <summary>
    /// ProfileId ties each imported row back to the profile it came from.
    /// </summary>
    [DataMember]
    public int ProfileId { get; set; }

    [DataMember]
    public string FullName { get; set; }

    [DataMember]
    public string PrimaryPhone { get; set; }

    [DataMember]
    public string BuisnessPhone { get; set; }

    [DataMember]
    public string Fax { get; set; }

    [DataMember]
    public string MobilePhone { get; set; }

    [DataMember]
    public string Email1 { get; set; }

    [DataMember]
    public string Email2 { get; set; }

    [DataMember]
    public string Email3 { get; set; }
  }

  [CollectionDataContract]
  public class ContactImportList : List<ContactImport>
  {
  }
}
