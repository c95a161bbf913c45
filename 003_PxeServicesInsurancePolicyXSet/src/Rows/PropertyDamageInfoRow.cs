/*
 * Data contract for one property-damage entry, referenced to another row by RefXSETID. LocNo and
 * BldgNo are strings, not numbers, so leading zeros or letters survive serialization unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PropertyDamageInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string LocNo { get; set; }
    [DataMember] public string BldgNo { get; set; }
    [DataMember] public string PropertyCd { get; set; }
    [DataMember] public string PropertyDesc { get; set; }
    [DataMember] public string OtherInsInd { get; set; }
    [DataMember] public string PolicyNo { get; set; }
    [DataMember] public string DamageDesc { get; set; }
    /// <summary>
    /// EstmAmt is a nullable decimal, so it keeps exact decimal precision and is written as nil
    /// when no estimate is set.
    /// </summary>
    [DataMember] public decimal? EstmAmt { get; set; }
    [DataMember] public string WhereSeenDesc { get; set; }
    [DataMember] public string VehInd { get; set; }
  }
}
