using System.Runtime.Serialization;

namespace PxeServices.Documents
{
  /// <summary>
  /// A category that a document can be filed in (TFDocument.TFCategoryID)
  /// </summary>
  [DataContract]
  public class DocCategory
  {
    [DataMember]
    public int TFCategoryID { get; set; }

    [DataMember]
    public string Description { get; set; }
  }
}
