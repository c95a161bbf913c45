/*
 * A pair of template type and category type, as IAgency.GetLEFieldType returns them.
 */
using System.Runtime.Serialization;

namespace PxeServices.PxeSystem
{
  [DataContract]
  public class LEFieldType
  {
    [DataMember]
    public string TemplateType { get; set; }

    [DataMember]
    public string CategoryType { get; set; }
  }
}
