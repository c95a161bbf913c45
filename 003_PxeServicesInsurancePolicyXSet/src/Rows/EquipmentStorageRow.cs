/*
 * Data-contract record of storage facts: a short? month count, two int? maximum values and a
 * security type string. No range check applies, so NumMonths accepts anything up to 32767.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class EquipmentStorageRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public short? NumMonths { get; set; }
    [DataMember] public int? MaxValInBldg { get; set; }
    [DataMember] public int? MaxValOutsideBldg { get; set; }
    [DataMember] public string SecurityType { get; set; }
  }
}
