using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A client with its individuals, policies, claims and the documents of its groups
  /// </summary>
  [DataContract]
  public class ClientSummaryWithDocTree : ClientSummaryBase
  {
    public ClientSummaryWithDocTree()
    {
      DocTree = new List<DocTreeItem>();
    }

    [DataMember]
    public List<DocTreeItem> DocTree { get; set; }

    /// <summary>
    /// A document in a group, kept by the client ('O'), one of its policies ('P') or claims ('L')
    /// </summary>
    [DataContract]
    public class DocTreeItem
    {
      [DataMember]
      public int TFDocumentID { get; set; }

      [DataMember]
      public int OwnerID { get; set; }

      [DataMember]
      public char DocTypeID { get; set; }

      [DataMember]
      public int RefID { get; set; }

      [DataMember]
      public int TFFolderID { get; set; }

      [DataMember]
      public int TFGroupID { get; set; }

      [DataMember]
      public string TFGroupName { get; set; }

      [DataMember]
      public int TFileIndex { get; set; }

      [DataMember]
      public string Filename { get; set; }

      [DataMember]
      public string Description { get; set; }
    }
  }
}
