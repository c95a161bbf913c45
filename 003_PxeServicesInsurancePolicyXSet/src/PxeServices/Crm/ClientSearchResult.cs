/*
 * Describes one client found by a simple search: keys, names, type, staff, status and an active
 * flag. It comes with a list type for returning the hits, and ClientSearchResult2 derives from it
 * to add address fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A client found by a simple search
  /// </summary>
  [DataContract]
  public class ClientSearchResult
  {
    /// <summary>
    /// ProfileId is the numeric key, while ClientId below is text; the two are separate members.
    /// </summary>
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

    /// <summary>
    /// Active is a bool kept apart from the Status text, so the two can be read independently.
    /// </summary>
    [DataMember]
    public bool Active { get; set; }
  }

  [CollectionDataContract]
  public class ClientSearchResultList : List<ClientSearchResult>
  {
  }
}
