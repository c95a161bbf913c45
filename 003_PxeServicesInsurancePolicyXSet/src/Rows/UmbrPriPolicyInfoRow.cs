/*
 * Holds one row of an XSET table as a data contract. XSetTableBase.KnownTypes finds the class
 * through three things: its namespace, its name ending in Row and its [DataContract]. It then
 * registers XSetTable<UmbrPriPolicyInfoRow> for serialization, so a rename or a lost attribute
 * would drop the table.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class UmbrPriPolicyInfoRow
  {
    /// <summary>
    /// Not nullable, so a row whose data lacks this member deserializes with 0 rather than null.
    /// </summary>
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public decimal? AggregateLimitAmt { get; set; }
    [DataMember] public string CompanyCd { get; set; }
    [DataMember] public string CompanyName { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public string ExclModInd { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public string LOBCd { get; set; }
    [DataMember] public string LOBSubCd { get; set; }
    [DataMember] public short? NumUnits { get; set; }
    [DataMember] public string PolicyNo { get; set; }
    [DataMember] public decimal? RetentionAmt { get; set; }
    [DataMember] public string UMCovInd { get; set; }
    [DataMember] public string UPolCancelInd { get; set; }
  }
}
