/*
 * Data-contract record of four int? totals. It has no RefXSETID or ParentXSETID, so XSetID and
 * LinkInd are its only id fields.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class EmployeeClassificationRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? TotalOfficers { get; set; }
    [DataMember] public int? TotalNonOfficerEmp { get; set; }
    [DataMember] public int? TotalRetailLoc { get; set; }
    [DataMember] public int? OtherClsLoc { get; set; }
  }
}
