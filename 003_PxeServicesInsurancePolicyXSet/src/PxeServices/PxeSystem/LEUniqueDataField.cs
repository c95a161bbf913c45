/*
 * A unique data field with its profile class, group and name, as IAgency.GetLEUniqueDataFields
 * returns them.
 */
using System.Runtime.Serialization;

namespace PxeServices.PxeSystem
{
  [DataContract]
  public class LEUniqueDataField
  {
    [DataMember]
    public string ProfileClass { get; set; }

    [DataMember]
    public string GroupName { get; set; }

    [DataMember]
    public string FieldName { get; set; }

    [DataMember]
    public int UniqueDataFieldID { get; set; }
  }
}
