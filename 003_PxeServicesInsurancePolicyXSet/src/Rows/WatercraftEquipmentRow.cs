/*
 * One equipment row as a data contract, registered by XSetTableBase.KnownTypes. Its Quantity is
 * int? and its Value decimal?, so either stays null when the data leaves it out.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class WatercraftEquipmentRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string Type { get; set; }
    [DataMember] public string TypeName { get; set; }
    [DataMember] public int? Quantity { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public decimal? Value { get; set; }
  }
}
