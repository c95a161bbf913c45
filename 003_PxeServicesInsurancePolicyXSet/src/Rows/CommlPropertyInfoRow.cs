/*
 * Holds one flat record of property information as a data contract for DataContractSerializer,
 * with no logic behind any member. Every property carries [DataMember], so every one of them is
 * sent. No Name or Order is given, so each element is named exactly after its property and members
 * are written in alphabetical order. Renaming a property therefore changes the serialized shape.
 * XSetID is the only non-nullable member, so an unset row sends it as 0, while the other
 * value-type members are sent as nil when unset.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlPropertyInfoRow
  {
    /// <summary>
    /// Non-nullable key; a row that is never assigned one carries 0, which cannot be told apart
    /// from a real 0.
    /// </summary>
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public string BusinessType { get; set; }
    [DataMember] public string SubjectInsCd { get; set; }
    [DataMember] public string ValuationCd { get; set; }
    [DataMember] public string ItemDesc { get; set; }
    /// <summary>
    /// decimal? keeps money-style amounts exact; null means no amount was supplied, which is
    /// distinct from 0.
    /// </summary>
    [DataMember] public decimal? ItemValAmt { get; set; }
    [DataMember] public string AgreedValInd { get; set; }
    [DataMember] public string ClsSpecificRtCd { get; set; }
    [DataMember] public string ISOTELIDNo { get; set; }
    [DataMember] public string ClsCd { get; set; }
    [DataMember] public int? FlrArea { get; set; }
    [DataMember] public int? ManufacturingArea { get; set; }
    [DataMember] public int? MercantileArea { get; set; }
    [DataMember] public string BusinessITBCd { get; set; }
    [DataMember] public string InventoryAcctMethodCd { get; set; }
    [DataMember] public decimal? AnnGrsRcptAmt { get; set; }
    [DataMember] public decimal? AnnNetRcptAmt { get; set; }
    [DataMember] public DateTime? RecoveryEffDt { get; set; }
    [DataMember] public DateTime? RecoveryExpDt { get; set; }
    /// <summary>
    /// The start and end times are plain strings, so this type enforces no time format on them.
    /// </summary>
    [DataMember] public string RecoveryStartTime { get; set; }
    [DataMember] public string RecoveryEndTime { get; set; }
    [DataMember] public int? RecoveryDurationPeriod { get; set; }
    [DataMember] public decimal? InsToValPct { get; set; }
    [DataMember] public DateTime? BilLostPeriodEffDt { get; set; }
    [DataMember] public DateTime? BilLostPeriodExpDt { get; set; }
    [DataMember] public int? BilLostDurationPeriod { get; set; }
    [DataMember] public DateTime? LeaseEffDt { get; set; }
    [DataMember] public DateTime? LeaseExpDt { get; set; }
    [DataMember] public int? NumUnits { get; set; }
    [DataMember] public decimal? InterestRtPct { get; set; }
    [DataMember] public decimal? GrsLHIAmt { get; set; }
    [DataMember] public int? BlanketNo { get; set; }
    [DataMember] public string ValRptInd { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public decimal? Rate { get; set; }
    [DataMember] public decimal? PremAmt { get; set; }
    [DataMember] public decimal? CoInsPct { get; set; }
    /// <summary>
    /// short? cannot hold a value outside -32768 to 32767, so a larger day count cannot be stored
    /// here.
    /// </summary>
    [DataMember] public short? NumDays { get; set; }
    [DataMember] public decimal? InflationGuardPct { get; set; }
    [DataMember] public string BlanketCovInd { get; set; }
    [DataMember] public string SOICd1 { get; set; }
    [DataMember] public string SOICd2 { get; set; }
    [DataMember] public string SOICd3 { get; set; }
    [DataMember] public string NumValFmtCd { get; set; }
    [DataMember] public decimal? NumVal { get; set; }
    [DataMember] public string BOPClsCd { get; set; }
    [DataMember] public string BusinessTCd { get; set; }
    [DataMember] public string BroadFormInd { get; set; }
    [DataMember] public string LimitedFormInd { get; set; }
  }
}
