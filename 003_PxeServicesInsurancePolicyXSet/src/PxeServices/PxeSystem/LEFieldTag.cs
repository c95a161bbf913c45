/*
 * A field tag with its template type, category type, display name and description, as
 * IAgency.GetLEFieldTags returns them.
 */
using System.Runtime.Serialization;

namespace PxeServices.PxeSystem
{
  [DataContract]
  public class LEFieldTag
  {
    [DataMember]
    public string TemplateType { get; set; }

    [DataMember]
    public string CategoryType { get; set; }

    [DataMember]
    public string FieldDisplayName { get; set; }

    [DataMember]
    public string FieldDescription { get; set; }
  }
}
