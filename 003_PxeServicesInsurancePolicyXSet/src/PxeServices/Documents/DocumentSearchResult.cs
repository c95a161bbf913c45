/*
 * Describes, as a WCF data contract, one document that IDocuments.SimpleSearch found; the search
 * answers with a DocumentSearchResultList of these.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Documents
{
  /// <summary>
  /// A document that a search found
  /// </summary>
  [DataContract]
  public class DocumentSearchResult
  {
    [DataMember]
    public int DocumentId { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public string DocumentType { get; set; }

    [DataMember]
    public string DocumentLink { get; set; }

    [DataMember]
    public string Owner { get; set; }

    [DataMember]
    public DateTime AddedByDt { get; set; }

    [DataMember]
    public string AddedByEmployeeName { get; set; }

    [DataMember]
    public string GroupName { get; set; }

    [DataMember]
    public int VersionRefId { get; set; }
  }

  /// <summary>
  /// Gives the search results a collection data contract of their own, which is the return type of
  /// IDocuments.SimpleSearch.
  /// </summary>
  [CollectionDataContract]
  public class DocumentSearchResultList : List<DocumentSearchResult>
  {
  }
}
