/*
 * Describes a person linked to a client, with a relation, birth date, tax and license numbers and
 * an active flag. It is a data contract whose list form is ClientIndividualList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A person related to a client
  /// </summary>
  [DataContract]
  public class ClientIndividual
  {
    [DataMember]
    public int ProfileID { get; set; }

    [DataMember]
    public string Salutation { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public string Title { get; set; }

    [DataMember]
    public string Relation { get; set; }

    /// <summary>
    /// Not nullable, so an unknown birth date arrives as DateTime.MinValue.
    /// </summary>
    [DataMember]
    public DateTime BirthDt { get; set; }

    [DataMember]
    public string TaxID { get; set; }

    [DataMember]
    public string LicenseNo { get; set; }

    [DataMember]
    public bool IsActive { get; set; }
  }

  [CollectionDataContract]
  public class ClientIndividualList : List<ClientIndividual>
  {
  }
}
