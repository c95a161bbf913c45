/*
 * Describes one location with its type, number, tax and fire district codes, building year,
 * occupancy, staff count and revenue, as a serializable data contract. Each member except XSetID
 * is nullable. The class only holds values: no member is computed from another, and nothing checks
 * codes or ranges.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class LocationRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string LocTcd { get; set; }
    [DataMember] public int? LocNo { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public string TaxTcd { get; set; }
    [DataMember] public string TaxCd { get; set; }
    [DataMember] public string CountyTownCd { get; set; }
    [DataMember] public string RiskLocCd { get; set; }
    [DataMember] public string FireDistrict { get; set; }
    [DataMember] public string FireDistrictCd { get; set; }
    [DataMember] public string LegalDesc { get; set; }
    [DataMember] public string PlaceCd { get; set; }
    [DataMember] public string SubLocInd { get; set; }
    [DataMember] public string CityLimitInd { get; set; }
    [DataMember] public string InterestCd { get; set; }
    /// <summary>
    /// A short?, so a year fits easily, but nothing limits it to a plausible range.
    /// </summary>
    [DataMember] public short? YrBuilt { get; set; }
    [DataMember] public string AreaOccupied { get; set; }
    /// <summary>
    /// Also short?, so a headcount above 32,767 cannot be deserialized into this row.
    /// </summary>
    [DataMember] public short? NumEmployees { get; set; }
    /// <summary>
    /// Decimal keeps revenue exact, and null means no value was supplied, which is not the same as
    /// zero.
    /// </summary>
    [DataMember] public decimal? AnnRevenues { get; set; }
    [DataMember] public string BusNature { get; set; }
  }
}
