/*
 * Door or chest details under ParentXSETID, recording type and rating codes and a set of
 * lock-related string indicators.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SafeVaultDoorChestRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// CombinationLockInd, InnerCLInd, OuterCLInd and ChestCLInd are independent strings, and
    /// nothing here ties the last three to the first.
    /// </summary>
    [DataMember] public string CombinationLockInd { get; set; }
    [DataMember] public string DoorChestTcd { get; set; }
    [DataMember] public string DoorRtgCd { get; set; }
    [DataMember] public string DoorTcd { get; set; }
    [DataMember] public string RelockingDevInd { get; set; }
    [DataMember] public string TimeLockInd { get; set; }
    [DataMember] public string InnerCLInd { get; set; }
    [DataMember] public string OuterCLInd { get; set; }
    [DataMember] public string ChestCLInd { get; set; }
    /// <summary>
    /// DoorThickness is a nullable short.
    /// </summary>
    [DataMember] public short? DoorThickness { get; set; }
  }
}
