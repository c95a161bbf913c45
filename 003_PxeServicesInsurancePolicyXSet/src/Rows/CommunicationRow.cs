/*
 * Holds one communication entry as a flat data contract: type and use codes, a URL, a contact
 * name, a data value, an extension and a phone type, plus a contact time.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommunicationRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string CommunicationTcd { get; set; }
    [DataMember] public string CommunicationUseCd { get; set; }
    [DataMember] public string URL { get; set; }
    [DataMember] public DateTime? TimeToContact { get; set; }
    [DataMember] public string ContactName { get; set; }
    [DataMember] public string DataElement { get; set; }
    /// <summary>
    /// Extension is decimal?, so an extension written with leading zeros such as 0042 is stored as
    /// 42.
    /// </summary>
    [DataMember] public decimal? Extension { get; set; }
    [DataMember] public string PhoneTcd { get; set; }
  }
}
