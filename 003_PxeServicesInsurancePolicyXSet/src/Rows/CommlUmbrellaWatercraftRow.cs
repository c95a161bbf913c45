/*
 * Holds one watercraft record as a flat data contract. HorsePower is decimal? here but short? in
 * CommlVehSupplementRow, so copying it there needs an explicit narrowing conversion.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlUmbrellaWatercraftRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public int? WatercraftNo { get; set; }
    [DataMember] public int? WatercraftLen { get; set; }
    [DataMember] public decimal? HorsePower { get; set; }
  }
}
