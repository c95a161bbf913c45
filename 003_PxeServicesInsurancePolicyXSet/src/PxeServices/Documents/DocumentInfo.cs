/*
 * Describes, as a WCF data contract, one document of the list that IDocuments.GetDocumentList
 * returns; DocumentInfoList carries that whole list over the wire.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Documents
{
  /// <summary>
  /// A document of a profile's document list
  /// </summary>
  [DataContract]
  public class DocumentInfo
  {
    [DataMember]
    public int ID { get; set; }

    [DataMember]
    public string IDType { get; set; }

    [DataMember]
    public string DocType { get; set; }

    [DataMember]
    public int TFDocumentID { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public string Filename { get; set; }

    [DataMember]
    public string DocLink { get; set; }

    [DataMember]
    public DateTime LastUpdateDt { get; set; }

    [DataMember]
    public string LastUpdateEmployeeName { get; set; }

    [DataMember]
    public int RefID { get; set; }

    [DataMember]
    public string GroupName { get; set; }

    [DataMember]
    public string Ext { get; set; }

    [DataMember]
    public bool Hidden { get; set; }

    [DataMember]
    public bool IsCertificate { get; set; }
  }

  /// <summary>
  /// Gives the list a collection data contract of its own, which is the return type of
  /// IDocuments.GetDocumentList.
  /// </summary>
  [CollectionDataContract]
  public class DocumentInfoList : List<DocumentInfo>
  {
  }
}
