using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Insurance
{
  /// <summary>
  /// One code of a policy field's code list, with its place in the list and its description
  /// </summary>
  [DataContract]
  public class CodeDescription
  {
    [DataMember] public int Sequence { get; set; }
    [DataMember] public string Code { get; set; }
    [DataMember] public string Description { get; set; }
  }

  [CollectionDataContract]
  public class CodeDescriptionList : List<CodeDescription> { }
}
