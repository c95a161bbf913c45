using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A client found by a simple search, with its address
  /// </summary>
  [DataContract]
  public class ClientSearchResult2 : ClientSearchResult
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
  public class ClientSearchResultList2 : List<ClientSearchResult2>
  {
  }
}
