/*
 * One watercraft row of an XSET table, as a data contract registered for serialization through
 * XSetTable<WaterCraftRow> by XSetTableBase.KnownTypes. Like VehicleInfoRow it carries RefXSETID
 * and PKGRefXSETID alongside its own XSetID. Every numeric member but XSetID is nullable, so a
 * value missing from the data stays null rather than 0.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class WaterCraftRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public int? CompanyBoatNo { get; set; }
    [DataMember] public string WaterUnitTcd { get; set; }
    [DataMember] public string EquipmentTcd { get; set; }
    [DataMember] public int? NumUnits { get; set; }
    [DataMember] public decimal? CostNewAmt { get; set; }
    [DataMember] public decimal? PurchasePriceAmt { get; set; }
    [DataMember] public DateTime? PurchaseDt { get; set; }
    [DataMember] public decimal? PresentValAmt { get; set; }
    [DataMember] public decimal? Length { get; set; }
    [DataMember] public int? Speed { get; set; }
    [DataMember] public string WatersNavigatedCd { get; set; }
    [DataMember] public decimal? HorsePower { get; set; }
    [DataMember] public string HullDesignTcd { get; set; }
    [DataMember] public string HullMaterialTcd { get; set; }
    [DataMember] public string NameBoat { get; set; }
    [DataMember] public int? NumOperatorsUnder21Yrs { get; set; }
    /// <summary>
    /// NavigateBegin and NavigateEnd are strings, not DateTime?, so no date format is checked on
    /// them and any text is carried.
    /// </summary>
    [DataMember] public string NavigateBegin { get; set; }
    [DataMember] public string NavigateEnd { get; set; }
    [DataMember] public int? LayUpDuration { get; set; }
    [DataMember] public string LayUpTcd { get; set; }
    [DataMember] public int? NumBeds { get; set; }
    [DataMember] public string FuelTankCd { get; set; }
    [DataMember] public string PropulsionTcd { get; set; }
    [DataMember] public string FuelTcd { get; set; }
    [DataMember] public decimal? WeightCapacity { get; set; }
    [DataMember] public string WeightCapacityUnitCd { get; set; }
    /// <summary>
    /// The property name is the data member name, so renaming NumTrailerAxels changes the
    /// serialized form and leaves data written under the old name unread.
    /// </summary>
    [DataMember] public int? NumTrailerAxels { get; set; }
    [DataMember] public string OtherPowerType { get; set; }
    [DataMember] public string OtherHullType { get; set; }
    [DataMember] public int? AgencyBoatNo { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public int? PrevLocNo { get; set; }
    [DataMember] public string TerritoryCd { get; set; }
    [DataMember] public string WaterSkiInd { get; set; }
  }
}
