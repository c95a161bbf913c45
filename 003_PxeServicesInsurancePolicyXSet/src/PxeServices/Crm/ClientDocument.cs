/*
 * Describes one client document for listing: its id, description, file name, a link string and its
 * last update time. It serializes as a data contract, with ClientDocumentList as the list form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// One of a client's documents
  /// </summary>
  [DataContract]
  public class ClientDocument
  {
    [DataMember]
    public int DocumentID { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public string FileName { get; set; }

    [DataMember]
    public string DocumentLink { get; set; }

    [DataMember]
    public DateTime LastUpdateDt { get; set; }
  }

  [CollectionDataContract]
  public class ClientDocumentList : List<ClientDocument>
  {
  }
}
