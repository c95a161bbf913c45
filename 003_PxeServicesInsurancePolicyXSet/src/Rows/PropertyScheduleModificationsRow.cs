/*
 * Data contract for modifications attached to a parent row through ParentXSETID. BlanketNo is a
 * nullable int, while BlanketInd and the other indicators are strings, so those indicators
 * serialize as text, not booleans.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PropertyScheduleModificationsRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? BlanketNo { get; set; }
    [DataMember] public string BlanketInd { get; set; }
    [DataMember] public string ExhibitedInd { get; set; }
    [DataMember] public string InVaultInd { get; set; }
    [DataMember] public string ProfCommlUseInd { get; set; }
    [DataMember] public string QualifierTcd { get; set; }
  }
}
