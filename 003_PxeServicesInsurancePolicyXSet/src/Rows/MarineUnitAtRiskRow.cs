/*
 * Describes one inland marine unit at risk with class codes, blanket and schedule data,
 * duplicate-records details and business-mix percentages, as a serializable data contract. Every
 * member except XSetID is nullable. No member is derived from another, and nothing checks a range.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class MarineUnitAtRiskRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Declared after LinkInd, unlike most rows, but with no Order set the serializer writes
    /// members alphabetically, so declaration order does not change the wire format.
    /// </summary>
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public int? SequenceNo { get; set; }
    [DataMember] public string InlandMarineCd { get; set; }
    [DataMember] public string InlandMarineSubCd { get; set; }
    [DataMember] public string StatisticalPlanCd { get; set; }
    [DataMember] public int? BlanketNo { get; set; }
    [DataMember] public string ScheduledCd { get; set; }
    [DataMember] public string DupRecordsInd { get; set; }
    /// <summary>
    /// A decimal percentage, while the business-mix percentages below are short?, so only this one
    /// can be fractional.
    /// </summary>
    [DataMember] public decimal? DupRecordsPct { get; set; }
    [DataMember] public string BldgSection { get; set; }
    [DataMember] public int? RecordsKeptPeriod { get; set; }
    [DataMember] public short? NumItems { get; set; }
    /// <summary>
    /// The four business-mix percentages are independent short? values, and nothing checks that
    /// they total 100.
    /// </summary>
    [DataMember] public short? RetailPct { get; set; }
    [DataMember] public short? WholesalePct { get; set; }
    [DataMember] public short? ManufacturingPct { get; set; }
    [DataMember] public short? InsurancePct { get; set; }
  }
}
