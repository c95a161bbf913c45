/*
 * An entity's ID and name as a WCF data contract, and the list type that IAgency.GetEntities
 * returns.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.PxeSystem
{
  [DataContract]
  public class Entity
  {
    [DataMember]
    public int ID { get; set; }

    [DataMember]
    public string Name { get; set; }
  }

  [CollectionDataContract]
  public class EntityList : List<Entity>
  {
  }
}
