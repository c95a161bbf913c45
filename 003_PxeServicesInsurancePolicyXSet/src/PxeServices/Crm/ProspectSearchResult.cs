/*
 * Describes one prospect found by IClients.SimpleProspectSearchExt: profile key, names, type,
 * staff, status, active flag and address. It comes with the list type that operation returns.
 * Unlike the client results, the address fields sit on this class itself rather than on a derived
 * one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A prospect found by a simple search, with its address
  /// </summary>
  [DataContract]
  public class ProspectSearchResult
  {
    /// <summary>
    /// ProfileId is the only numeric key; unlike ClientSearchResult there is no separate text ID.
    /// </summary>
    [DataMember]
    public int ProfileId { get; set; }

    [DataMember]
    public string ProspectName { get; set; }

    [DataMember]
    public string SortName { get; set; }

    [DataMember]
    public string SecondaryName { get; set; }

    [DataMember]
    public string ProspectType { get; set; }

    [DataMember]
    public string Producer { get; set; }

    [DataMember]
    public string CSR { get; set; }

    [DataMember]
    public string Status { get; set; }

    [DataMember]
    public bool Active { get; set; }

    /// <summary>
    /// Address, City, State and ZipCode use the same names as ClientSearchResult2's address fields.
    /// </summary>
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
  public class ProspectSearchResultList : List<ProspectSearchResult>
  {
  }
}
