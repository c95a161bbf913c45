/*
 * A profile status's ID and description, and the list type that IAgency.GetProfileStatusList
 * returns.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.PxeSystem
{
  [DataContract]
  public class ProfileStatus
  {
    [DataMember]
    public int ID { get; set; }

    [DataMember]
    public string Description { get; set; }
  }

  /// <summary>
  /// Gives the statuses a collection data contract of their own.
  /// </summary>
  [CollectionDataContract]
  public class ProfileStatusList : List<ProfileStatus>
  {
  }
}
