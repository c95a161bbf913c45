/*
 * Serializable address row of plain string fields, none parsed or checked, so ZIPCd keeps leading
 * zeros as text and accepts any format.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AddressRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string AddrTcd { get; set; }
    [DataMember] public string Addr1 { get; set; }
    [DataMember] public string Addr2 { get; set; }
    [DataMember] public string City { get; set; }
    [DataMember] public string StateCd { get; set; }
    [DataMember] public string ZIPCd { get; set; }
    [DataMember] public string County { get; set; }
    [DataMember] public string Country { get; set; }
    /// <summary>
    /// Addr3 and Addr4 follow the other members here, but with no Order the serializer still writes
    /// all members alphabetically.
    /// </summary>
    [DataMember] public string Addr3 { get; set; }
    [DataMember] public string Addr4 { get; set; }
    [DataMember] public string TaxCd { get; set; }
    [DataMember] public string CountyTownCd { get; set; }
  }
}
