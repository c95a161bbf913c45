/*
 * Holds one profile match with its name, address and profile class, serialized as a data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A profile found by an e-mail address or by its id
  /// </summary>
  [DataContract]
  public class ClientEmailSearchResult
  {
    /// <summary>
    /// Serialized as "ProfileId", unlike ClientIndividual's "ProfileID", because data member names
    /// default to property names and are case-sensitive.
    /// </summary>
    [DataMember]
    public int ProfileId { get; set; }

    [DataMember]
    public string ClientName { get; set; }

    [DataMember]
    public string EmailAddress { get; set; }

    [DataMember]
    public string ProfileClassName { get; set; }

    [DataMember]
    public string ProfileClassType { get; set; }

    [DataMember]
    public bool AllowAutoAdd { get; set; }
  }

  [CollectionDataContract]
  public class ClientEmailSearchResultList : List<ClientEmailSearchResult>
  {
  }
}
