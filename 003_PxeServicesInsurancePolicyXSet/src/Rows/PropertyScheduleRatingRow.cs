/*
 * Serializable rating row referenced by RefXSETID, holding InVaultInd, MailingCounty and
 * TerritoryCd as strings. Every member except XSetID may be null.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PropertyScheduleRatingRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string InVaultInd { get; set; }
    [DataMember] public string MailingCounty { get; set; }
    [DataMember] public string TerritoryCd { get; set; }
  }
}
