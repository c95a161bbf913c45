/*
 * Serializable row of nullable fields with no behavior; the date is a DateTime? and the matching
 * time a separate string, and the two are never combined here.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AccidentViolationRow
  {
    [DataMember] public int XSetID { get; set; }
    /// <summary>
    /// Nullable, so a row may arrive without this value; a missing element leaves it null.
    /// </summary>
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public int? IterationNo { get; set; }
    [DataMember] public int? CompanyDrvId { get; set; }
    [DataMember] public int? VehicleId { get; set; }
    [DataMember] public string AccViolationCd { get; set; }
    [DataMember] public string AccViolationRecordTcd { get; set; }
    [DataMember] public string AccViolationDesc { get; set; }
    [DataMember] public string PlaceOfIncident { get; set; }
    [DataMember] public DateTime? AccViolationDt { get; set; }
    [DataMember] public string AccViolationTime { get; set; }
    /// <summary>
    /// decimal? keeps a fractional value such as 1.5 exactly.
    /// </summary>
    [DataMember] public decimal? NumSurchargePoints { get; set; }
    [DataMember] public decimal? DamageTotalAmt { get; set; }
    [DataMember] public DateTime? ConvictionDt { get; set; }
    [DataMember] public DateTime? PaidLossDt { get; set; }
    [DataMember] public string ExceptionCd { get; set; }
    [DataMember] public string DrivingRecordCd { get; set; }
    /// <summary>
    /// Held as free strings; no set of allowed values is enforced for these indicator members.
    /// </summary>
    [DataMember] public string BIInd { get; set; }
    [DataMember] public string PDInd { get; set; }
  }
}
