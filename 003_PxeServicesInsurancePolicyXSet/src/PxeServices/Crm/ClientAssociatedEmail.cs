using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// An e-mail address of a client or of a person related to it
  /// </summary>
  [DataContract]
  public class ClientAssociatedEmail
  {
    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public string AddressType { get; set; }

    [DataMember]
    public string Email { get; set; }
  }

  [CollectionDataContract]
  public class ClientAssociatedEmailList : List<ClientAssociatedEmail>
  {
  }
}
