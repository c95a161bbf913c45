using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A comment on a client or on one of its items
  /// </summary>
  [DataContract]
  public class ClientComment
  {
    [DataMember]
    public string Item { get; set; }

    [DataMember]
    public string Level { get; set; }

    [DataMember]
    public string Comments { get; set; }

    [DataMember]
    public string CommentKey { get; set; }
  }

  [CollectionDataContract]
  public class ClientCommentList : List<ClientComment>
  {
  }
}
