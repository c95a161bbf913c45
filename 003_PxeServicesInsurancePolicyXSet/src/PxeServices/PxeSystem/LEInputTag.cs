/*
 * An input tag with its ID, as IAgency.GetLEInputFieldTags returns them.
 */
using System.Runtime.Serialization;

namespace PxeServices.PxeSystem
{
  [DataContract]
  public class LEInputTag
  {
    [DataMember]
    public int InputTagID { get; set; }

    [DataMember]
    public string InputTag { get; set; }
  }
}
