/*
 * Holds one glass or sign schedule entry as a flat data contract for data-contract serialization.
 * Each member is a public auto-property marked DataMember, and the class has no constructor or
 * method, so it only carries values between serializer and caller. With no Name or Order set, each
 * property name is its element name and members are written in alphabetical order.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class GlassSignScheduleRow
  {
    /// <summary>
    /// The only non-nullable member, so when a payload omits it the property stays at 0 rather than
    /// null.
    /// </summary>
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PkgRefXSETID { get; set; }
    [DataMember] public string CompanyKey { get; set; }
    [DataMember] public int? AgencyKey { get; set; }
    [DataMember] public string ScheduleTcd { get; set; }
    [DataMember] public int? NumMotelRooms { get; set; }
    [DataMember] public int? NumPlates { get; set; }
    [DataMember] public int? PlateSizeLen { get; set; }
    [DataMember] public int? PlateSizeWidth { get; set; }
    /// <summary>
    /// Stored on its own: nothing here computes it from PlateSizeLen times PlateSizeWidth or checks
    /// that it matches them.
    /// </summary>
    [DataMember] public int? PlateSizeArea { get; set; }
    [DataMember] public string SafetyGlassInd { get; set; }
    [DataMember] public string KindGlassClsCd { get; set; }
    [DataMember] public string GlassPUBldgCd { get; set; }
    [DataMember] public string ItemDesc { get; set; }
    [DataMember] public string UseAndPositionInBldgDesc { get; set; }
    [DataMember] public int? NumPLPLPymt { get; set; }
    [DataMember] public string InsideOutsideSignCd { get; set; }
    [DataMember] public string GlassBldgInteriorInd { get; set; }
    [DataMember] public string GlassTEInd { get; set; }
    /// <summary>
    /// Decimal, unlike the int? plate sizes, so only this measure can carry a fractional value.
    /// </summary>
    [DataMember] public decimal? Length { get; set; }
    [DataMember] public decimal? ItemValAmt { get; set; }
    [DataMember] public decimal? LimitAmt { get; set; }
    [DataMember] public decimal? DeductibleAmt { get; set; }
  }
}
