/*
 * Serializable row of square-foot cost-estimate inputs and results as flat nullable fields with no
 * behavior. Percent, area, count and cost members use short?, int? and byte?, and each width
 * bounds what the member can hold. Totals such as TotalABRCostAmt and TotalReplacementCost are
 * stored as sent, not derived from the areas or LocMultiplier. No member sets an Order, so the
 * serializer writes them alphabetically, and regrouping lines leaves the wire layout unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BOECKHSquareFootRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public byte? IterationNo { get; set; }
    [DataMember] public string ZipCD { get; set; }
    [DataMember] public DateTime? InspectionDt { get; set; }
    [DataMember] public DateTime? LocMultiplierDt { get; set; }
    [DataMember] public short? BaseCostYr { get; set; }
    /// <summary>
    /// short? percentage members; nothing here checks their range or their sum.
    /// </summary>
    [DataMember] public short? Story10Pct { get; set; }
    [DataMember] public short? Story15Pct { get; set; }
    [DataMember] public short? Story20Pct { get; set; }
    [DataMember] public short? Story25Pct { get; set; }
    [DataMember] public short? Story30Pct { get; set; }
    [DataMember] public short? TriLevelPct { get; set; }
    [DataMember] public short? BiLevelPct { get; set; }
    [DataMember] public short? ExtWallCat1Pct { get; set; }
    [DataMember] public short? ExtWallCat2Pct { get; set; }
    [DataMember] public short? ExtWallCat3Pct { get; set; }
    [DataMember] public string SubstructureTCD { get; set; }
    [DataMember] public string OccupancyTCD { get; set; }
    [DataMember] public string TownRowCd { get; set; }
    [DataMember] public int? GroundFlrArea { get; set; }
    [DataMember] public int? Perimeter { get; set; }
    [DataMember] public int? BaseResdCostAmt { get; set; }
    [DataMember] public int? ABRCostAmt { get; set; }
    [DataMember] public string RoofMaterialCD { get; set; }
    [DataMember] public string WoodFoundationInd { get; set; }
    /// <summary>
    /// Held as a string, while the areas around it are int?; copying it from the int?
    /// UnfinishedArea of BOECKHHighValueRow needs a conversion.
    /// </summary>
    [DataMember] public string UnfinishedArea { get; set; }
    [DataMember] public int? FinishedAtticArea { get; set; }
    [DataMember] public int? TotalBasementArea { get; set; }
    [DataMember] public int? WOBasementArea { get; set; }
    [DataMember] public int? FBasementArea { get; set; }
    [DataMember] public int? OpenBreezeArea { get; set; }
    [DataMember] public int? EnclBreezeArea { get; set; }
    /// <summary>
    /// OpenPorchTCD is int? while EnclPorchTCD is a string, so neither code member can be assigned
    /// to the other directly.
    /// </summary>
    [DataMember] public int? OpenPorchTCD { get; set; }
    [DataMember] public int? OpenPorchArea { get; set; }
    [DataMember] public string EnclPorchTCD { get; set; }
    [DataMember] public int? EnclPorchArea { get; set; }
    [DataMember] public int? CoveredStoopArea { get; set; }
    [DataMember] public int? CoveredPatioArea { get; set; }
    [DataMember] public string ScreenAlumEnclTCd { get; set; }
    [DataMember] public int? ScreenAlumEnclArea { get; set; }
    [DataMember] public int? ScreenPoolEnclArea { get; set; }
    [DataMember] public int? BalconyArea { get; set; }
    [DataMember] public int? DeckArea { get; set; }
    /// <summary>
    /// byte? counts range from 0 to 255, so a value of 300 won't fit.
    /// </summary>
    [DataMember] public byte? NumHearth { get; set; }
    [DataMember] public byte? NumChimneys { get; set; }
    [DataMember] public byte? NumPrefabMetal { get; set; }
    [DataMember] public byte? NumExtraBath { get; set; }
    [DataMember] public byte? NumHalfBaths { get; set; }
    [DataMember] public byte? GarageNumCars { get; set; }
    [DataMember] public int? GarageArea { get; set; }
    [DataMember] public string GarageTCd { get; set; }
    [DataMember] public string AirCondCD { get; set; }
    [DataMember] public int? GarageAdditionArea { get; set; }
    [DataMember] public string TWACategoryCd { get; set; }
    [DataMember] public string TWAStoryCd { get; set; }
    [DataMember] public string TWABasementInd { get; set; }
    /// <summary>
    /// The four TWA members are independent fields, and none is derived from another.
    /// </summary>
    [DataMember] public int? TWAArea { get; set; }
    [DataMember] public string BuiltInsDesc { get; set; }
    [DataMember] public int? BuiltInsAmt { get; set; }
    [DataMember] public byte? KitchenettePkgNo { get; set; }
    /// <summary>
    /// int? here, so it holds whole numbers only; BOECKHSqFootSupplementRow has a member of the
    /// same name typed decimal?.
    /// </summary>
    [DataMember] public int? AddFeatureCostAmt { get; set; }
    [DataMember] public string LandImproveDesc { get; set; }
    [DataMember] public int? LandImproveAmt { get; set; }
    [DataMember] public int? MiscFeatTotalCost { get; set; }
    [DataMember] public int? TotalABRCostAmt { get; set; }
    [DataMember] public string ConstClsCD { get; set; }
    /// <summary>
    /// decimal? keeps a multiplier such as 1.07 exactly.
    /// </summary>
    [DataMember] public decimal? LocMultiplier { get; set; }
    [DataMember] public int? TotalReplacementCost { get; set; }
    /// <summary>
    /// Separate from InspectionDt; the two dates are set independently.
    /// </summary>
    [DataMember] public DateTime? AgentInspectionDt { get; set; }
  }
}
