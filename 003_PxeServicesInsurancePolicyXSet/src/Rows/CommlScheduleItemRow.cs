/*
 * Holds one scheduled item as a flat data contract, covering identification, description, make,
 * model, year, limit, value, dates and several codes. Each property is a DataMember serialized
 * under its own name, and each member except XSetID may be null.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlScheduleItemRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public int? ItemNo { get; set; }
    [DataMember] public string ItemDesc { get; set; }
    [DataMember] public string OtherDesc { get; set; }
    [DataMember] public string SerialNo { get; set; }
    [DataMember] public string Make { get; set; }
    [DataMember] public string Model { get; set; }
    [DataMember] public int? ModelYr { get; set; }
    [DataMember] public int? LiabLimit { get; set; }
    /// <summary>
    /// ItemVal and LiabLimit are int?, so they hold whole numbers up to 2,147,483,647 and no
    /// fractions.
    /// </summary>
    [DataMember] public int? ItemVal { get; set; }
    [DataMember] public string ItemValuationTcd { get; set; }
    [DataMember] public DateTime? ValuationDt { get; set; }
    [DataMember] public DateTime? PurchaseDt { get; set; }
    [DataMember] public string OwnedLeasedCd { get; set; }
    [DataMember] public string NewUsedCd { get; set; }
    [DataMember] public int? Capacity { get; set; }
    [DataMember] public string LocatedCd { get; set; }
    [DataMember] public int? CoIns { get; set; }
  }
}
