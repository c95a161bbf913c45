/*
 * Data contract for a property-schedule entry, linked by RefXSETID and PKGRefXSETID. It carries an
 * amount, class, territory and valuation codes, and summary counts.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PropertyScheduleRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string FixedId { get; set; }
    /// <summary>
    /// IsSummaryInd is a string flag stored beside SummaryNo and NumItems, and the class does not
    /// require these members to agree.
    /// </summary>
    [DataMember] public string IsSummaryInd { get; set; }
    [DataMember] public string ItemValuationTcd { get; set; }
    [DataMember] public decimal? Amt { get; set; }
    [DataMember] public string PropertyClsCd { get; set; }
    [DataMember] public string TerritoryCd { get; set; }
    [DataMember] public string ValuationTcd { get; set; }
    [DataMember] public int? SummaryNo { get; set; }
    [DataMember] public int? NumItems { get; set; }
    [DataMember] public int? PrevLocNo { get; set; }
    /// <summary>
    /// ACORDAppraisalInd and AppraisalInd are separate DataMembers, so each is serialized
    /// independently under its own name.
    /// </summary>
    [DataMember] public string ACORDAppraisalInd { get; set; }
    [DataMember] public string AppraisalInd { get; set; }
  }
}
