/*
 * One XSET table row as a data contract, with no parent or reference id besides XSetID and
 * LinkInd; XSetTableBase.KnownTypes registers XSetTable<WorkCompAssignedRiskRow> for it.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class WorkCompAssignedRiskRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ApplicantStatementDesc { get; set; }
    [DataMember] public string MaxPayrollStateCd { get; set; }
    [DataMember] public int? NumInsurersDeclined { get; set; }
    [DataMember] public string PreviousCovCd { get; set; }
    [DataMember] public string IncludesNonNCCIStatesInd { get; set; }
    [DataMember] public DateTime? SignatureDt { get; set; }
  }
}
