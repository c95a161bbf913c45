/*
 * One XSET table row as a data contract, registered by XSetTableBase.KnownTypes for its namespace,
 * Row suffix and attribute.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class WorkCompIndividualsRow
  {
    [DataMember] public int XSetID { get; set; }
    /// <summary>
    /// Spelled RefXSetID here, not RefXSETID as in most rows; the spelling is the data member name,
    /// so the serialized element differs.
    /// </summary>
    [DataMember] public int? RefXSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public DateTime? BirthDt { get; set; }
    [DataMember] public string DutiesDesc { get; set; }
    [DataMember] public decimal? EstmARAmt { get; set; }
    [DataMember] public string IncludedExcludedCd { get; set; }
    [DataMember] public decimal? OwnershipPct { get; set; }
    [DataMember] public string RtgClsCd { get; set; }
    [DataMember] public string StateCd { get; set; }
    [DataMember] public string TitleRelationshipCd { get; set; }
    [DataMember] public int? SeqNo { get; set; }
    [DataMember] public string IndividualTCd { get; set; }
  }
}
