using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A contact found by a simple search, with its address
  /// </summary>
  [DataContract]
  public class ContactSearchResult2 : ContactSearchResult
  {
    [DataMember]
    public string Address { get; set; }

    [DataMember]
    public string City { get; set; }

    [DataMember]
    public string State { get; set; }

    [DataMember]
    public string ZipCode { get; set; }
  }

  [CollectionDataContract]
  public class ContactSearchResultList2 : List<ContactSearchResult2>
  {
  }
}
