using System.Runtime.Serialization;

namespace PxeServices.Documents
{
  /// <summary>
  /// A piece of a document's contents; FileFetchID names the fetch that the next pieces continue
  /// </summary>
  [DataContract]
  public class DocumentChunk
  {
    [DataMember]
    public string FileFetchID { get; set; }

    [DataMember]
    public long TotalLength { get; set; }

    [DataMember]
    public byte[] Contents { get; set; }
  }
}
