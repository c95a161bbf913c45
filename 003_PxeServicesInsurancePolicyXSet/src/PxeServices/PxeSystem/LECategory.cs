/*
 * A category's ID and name, as IAgency.GetLETemplateCategories returns them.
 */
using System.Runtime.Serialization;

namespace PxeServices.PxeSystem
{
  [DataContract]
  public class LECategory
  {
    [DataMember]
    public int ID { get; set; }

    [DataMember]
    public string Category { get; set; }
  }
}
