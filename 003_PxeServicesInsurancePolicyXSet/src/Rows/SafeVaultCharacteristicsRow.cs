/*
 * Describes one safe or vault referenced by RefXSETID, with label and class codes, lock
 * indicators, dimensions, contents text and door construction text.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SafeVaultCharacteristicsRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string LabelCd { get; set; }
    [DataMember] public string SafeVaultClsCd { get; set; }
    [DataMember] public string TimeLockInd { get; set; }
    [DataMember] public string RelockingDevInd { get; set; }
    /// <summary>
    /// Length is a decimal while Width and Height are ints, so only the length keeps fractional
    /// values, and the class states no unit.
    /// </summary>
    [DataMember] public decimal? Length { get; set; }
    [DataMember] public int? Width { get; set; }
    [DataMember] public int? Height { get; set; }
    [DataMember] public int? NumOpenings { get; set; }
    [DataMember] public string Description { get; set; }
    /// <summary>
    /// InventoryInSafePct is a nullable decimal with no range check here.
    /// </summary>
    [DataMember] public decimal? InventoryInSafePct { get; set; }
    /// <summary>
    /// Seq and WallThickness are nullable shorts, limited to -32768 through 32767.
    /// </summary>
    [DataMember] public short? Seq { get; set; }
    [DataMember] public string Manufacturer { get; set; }
    [DataMember] public short? WallThickness { get; set; }
    [DataMember] public string ReceptablesDesc { get; set; }
    [DataMember] public string ContentsDesc { get; set; }
    [DataMember] public string DoorConstruction { get; set; }
  }
}
