using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A value of one of the agency's own fields, kept for a client
  /// </summary>
  [DataContract]
  public class ClientUniqueDatum
  {
    [DataMember]
    public int UniqueDataID { get; set; }

    [DataMember]
    public string GroupName { get; set; }

    [DataMember]
    public string FieldName { get; set; }

    [DataMember]
    public string Value { get; set; }
  }

  [CollectionDataContract]
  public class ClientUniqueDatumList : List<ClientUniqueDatum>
  {
  }
}
