/*
 * Data-contract record whose Type, TypeCd and FireplaceGarageInd strings tell entries apart, with
 * count, area and cost members beside them. Nothing here ties the numeric members to a particular
 * type.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class FireGarageInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string Type { get; set; }
    [DataMember] public int? NumFirePlaceGarage { get; set; }
    [DataMember] public string TypeCd { get; set; }
    [DataMember] public decimal? SurfaceArea { get; set; }
    [DataMember] public int? NumHearthVeh { get; set; }
    [DataMember] public int? NumChimneys { get; set; }
    [DataMember] public string AttachedInd { get; set; }
    [DataMember] public string BasementUGInd { get; set; }
    /// <summary>
    /// WoodInsert is an int?, not a string flag like AttachedInd, so callers must read and write it
    /// as a number.
    /// </summary>
    [DataMember] public int? WoodInsert { get; set; }
    [DataMember] public decimal? BaseCostAmt { get; set; }
    [DataMember] public string FireplaceGarageInd { get; set; }
  }
}
