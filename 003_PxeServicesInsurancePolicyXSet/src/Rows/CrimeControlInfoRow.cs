/*
 * Holds one record of a type string, audit codes and indicators for who performs, how often and to
 * whom, plus two audit dates, as a flat data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CrimeControlInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Type is a free string; this class enforces no set of allowed values.
    /// </summary>
    [DataMember] public string Type { get; set; }
    [DataMember] public string AuditPerformedByCd { get; set; }
    [DataMember] public string AuditFreqCd { get; set; }
    [DataMember] public string InventoryIncludedInd { get; set; }
    [DataMember] public string AuditRenderedToCd { get; set; }
    [DataMember] public string AuditAllLocInd { get; set; }
    [DataMember] public DateTime? CashAcctAuditDt { get; set; }
    [DataMember] public DateTime? InventoryAuditDt { get; set; }
  }
}
