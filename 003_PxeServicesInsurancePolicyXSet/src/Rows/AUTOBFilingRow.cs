/*
 * Serializable row of filing fields as plain auto-properties with no checks, so any string or
 * number is kept as given.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AUTOBFilingRow
  {
    [DataMember] public int XSetID { get; set; }
    /// <summary>
    /// Cased ParentXSetID here; the member name is the wire name, and XML names are case-sensitive,
    /// so the casing must match what senders use.
    /// </summary>
    [DataMember] public int? ParentXSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string FilingTCd { get; set; }
    [DataMember] public string StateProvCd { get; set; }
    [DataMember] public decimal? LiabDocketNo { get; set; }
    [DataMember] public string DOTRatingApplInd { get; set; }
    [DataMember] public string LiabAuthType { get; set; }
    [DataMember] public string CargoAuthType { get; set; }
    [DataMember] public decimal? CargoDocketNo { get; set; }
    [DataMember] public string BaseStateProvCd { get; set; }
  }
}
