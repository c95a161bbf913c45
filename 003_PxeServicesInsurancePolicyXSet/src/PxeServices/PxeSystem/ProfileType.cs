/*
 * A profile type's ID, description, class type and class name, and the list type that
 * IAgency.GetProfileTypeList returns.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.PxeSystem
{
  [DataContract]
  public class ProfileType
  {
    [DataMember]
    public int ID { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public string ClassType { get; set; }

    [DataMember]
    public string ClassName { get; set; }
  }

  /// <summary>
  /// Gives the types a collection data contract of their own.
  /// </summary>
  [CollectionDataContract]
  public class ProfileTypeList : List<ProfileType>
  {
  }
}
