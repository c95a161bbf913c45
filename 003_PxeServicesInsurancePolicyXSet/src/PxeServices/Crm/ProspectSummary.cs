using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A prospect's summary
  /// </summary>
  [DataContract]
  public class ProspectSummary : ProspectSummaryBase
  {
  }
}
