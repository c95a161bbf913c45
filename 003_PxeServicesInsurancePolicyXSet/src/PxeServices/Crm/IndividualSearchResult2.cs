using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// An individual found by a simple search, once for each client or contact it belongs to (OwnerProfileId), with its address
  /// </summary>
  [DataContract]
  public class IndividualSearchResult2 : IndividualSearchResult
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
  public class IndividualSearchResultList2 : List<IndividualSearchResult2>
  {
  }
}
