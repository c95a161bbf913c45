using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// The HTML summary of a profile and the names of the companies whose icons it shows
  /// </summary>
  [DataContract]
  public class GetProfileSummaryResponse
  {
    [DataMember]
    public string SummaryHtml { get; set; }

    [DataMember]
    public string IconCompanyNames { get; set; }
  }
}
