/*
 * Describes one contact found by a simple search: profile key, type, names, category, code, active
 * flag and owning profile. It comes with the list type that IContacts.SimpleSearch returns;
 * ContactSearchResult2 extends it with address fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A contact found by a simple search
  /// </summary>
  [DataContract]
  public class ContactSearchResult
  {
    [DataMember]
    public int ProfileId { get; set; }

    [DataMember]
    public string ContactType { get; set; }

    [DataMember]
    public string ContactName { get; set; }

    [DataMember]
    public string SortName { get; set; }

    [DataMember]
    public string ContactCategory { get; set; }

    [DataMember]
    public string ContactId { get; set; }

    [DataMember]
    public bool IsActive { get; set; }

    /// <summary>
    /// OwnerProfileId refers to another profile and is separate from the contact's own ProfileId.
    /// </summary>
    [DataMember]
    public int OwnerProfileId { get; set; }
  }

  [CollectionDataContract]
  public class ContactSearchResultList : List<ContactSearchResult>
  {
  }
}
