/*
 * One XSET table row as a data contract; no member sets an Order, so the serializer writes them
 * alphabetically, not in this declared order.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class UnscheduledEquipmentRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string EquipmentDesc { get; set; }
    [DataMember] public int? MaxItems { get; set; }
    [DataMember] public decimal? InsAmt { get; set; }
    [DataMember] public int? CoIns { get; set; }
  }
}
