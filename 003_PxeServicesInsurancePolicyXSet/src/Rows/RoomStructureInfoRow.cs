/*
 * Serializable room or structure entry under ParentXSETID that combines a count, quality and
 * surface codes, sizes and a BaseCostAmt.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class RoomStructureInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Type and TypeCd are separate string members with separate serialized names, and neither is
    /// derived from the other here.
    /// </summary>
    [DataMember] public string Type { get; set; }
    [DataMember] public int? NumRoomsStructures { get; set; }
    [DataMember] public string ConstQualityCd { get; set; }
    [DataMember] public string TypeCd { get; set; }
    [DataMember] public string SurfaceCd { get; set; }
    [DataMember] public decimal? SurfaceArea { get; set; }
    [DataMember] public int? LenHandRail { get; set; }
    /// <summary>
    /// RoomPct and SurfaceArea are decimals while LenHandRail is an int, so only the first two keep
    /// fractional values.
    /// </summary>
    [DataMember] public decimal? RoomPct { get; set; }
    [DataMember] public decimal? BaseCostAmt { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public string RoomStructureInd { get; set; }
  }
}
