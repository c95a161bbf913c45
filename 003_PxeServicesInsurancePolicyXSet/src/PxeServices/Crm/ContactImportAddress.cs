/*
 * A data contract for one postal address of a client; IClients.GetClientAddresses returns a list
 * of them.
 */
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// One of a client's postal addresses
  /// </summary>
  [DataContract]
  public class ContactImportAddress
  {
    /// <summary>
    /// Type is an int, so the kind of address travels as a number, not as text.
    /// </summary>
    [DataMember]
    public int Type { get; set; }

    [DataMember]
    public string AddressLine1 { get; set; }

    [DataMember]
    public string AddressLine2 { get; set; }

    [DataMember]
    public string City { get; set; }

    [DataMember]
    public string State { get; set; }

    [DataMember]
    public string Zip { get; set; }
  }
}
