/*
 * A data contract for one postal address, used as ClientSummary.Address; its fields are StateCd
 * and PostalCode, where ContactImportAddress uses State and Zip.
 */
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A postal address
  /// </summary>
  [DataContract]
  public class PostalAddress
  {
    [DataMember]
    public string AddressLine1 { get; set; }

    [DataMember]
    public string AddressLine2 { get; set; }

    [DataMember]
    public string City { get; set; }

    [DataMember]
    public string StateCd { get; set; }

    [DataMember]
    public string PostalCode { get; set; }
  }
}
