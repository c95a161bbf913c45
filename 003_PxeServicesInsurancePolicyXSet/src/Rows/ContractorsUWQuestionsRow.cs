/*
 * Holds full-time and part-time employee counts, a subcontracted percentage and amount, and a
 * short work description as a flat data contract; each member except XSetID may be null.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ContractorsUWQuestionsRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? NumEmpFullTime { get; set; }
    [DataMember] public int? NumEmpPartTime { get; set; }
    [DataMember] public decimal? SubcontractedWorkPct { get; set; }
    [DataMember] public string WorkContractedShortDesc { get; set; }
    [DataMember] public decimal? PaidToSubcontractorsAmt { get; set; }
  }
}
