/*
 * Describes a certificate of insurance for a client's certificate list, serialized with every
 * property as a data member and with ClientCertificateList as the list form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A certificate of insurance issued for a client
  /// </summary>
  [DataContract]
  public class ClientCertificate
  {
    [DataMember]
    public int CertificateID { get; set; }

    [DataMember]
    public string FormName { get; set; }

    [DataMember]
    public string CertHolderName { get; set; }

    [DataMember]
    public string CertHolderAddress { get; set; }

    [DataMember]
    public string PolicyNoList { get; set; }

    [DataMember]
    public string OperationsDescription { get; set; }

    /// <summary>
    /// Not nullable, so an unset issue or add date arrives as DateTime.MinValue.
    /// </summary>
    [DataMember]
    public DateTime IssueDt { get; set; }

    [DataMember]
    public int CancellationDays { get; set; }

    [DataMember]
    public bool HasAdditionalInsured { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public DateTime AddDt { get; set; }

    [DataMember]
    public string AddEmployeeName { get; set; }
  }

  /// <summary>
  /// Serializes as a repeated sequence of ClientCertificate elements.
  /// </summary>
  [CollectionDataContract]
  public class ClientCertificateList : List<ClientCertificate>
  {
  }
}
