using System.Runtime.Serialization;

namespace PxeServices
{
  /// <summary>
  /// The fault that a service answers for an error it did not expect
  /// </summary>
  [DataContract]
  public class PxeServiceFault
  {
    [DataMember]
    public string Reason { get; set; }
  }
}
