using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A client found by a simple search, with its address
  /// </summary>
  [DataContract]
  public class ClientSearchResult2
  {
    [DataMember]
    public int ProfileId { get; set; }

    [DataMember]
    public string ClientName { get; set; }

    [DataMember]
    public string SortName { get; set; }

    [DataMember]
    public string SecondaryName { get; set; }

    [DataMember]
    public string ClientId { get; set; }

    [DataMember]
    public string ClientType { get; set; }

    [DataMember]
    public string Producer { get; set; }

    [DataMember]
    public string CSR { get; set; }

    [DataMember]
    public string Status { get; set; }

    [DataMember]
    public bool Active { get; set; }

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
