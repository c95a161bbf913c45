/*
 * Data-contract record pairing a category code string with an int? EmpCount under a parent id. A
 * null count stays distinct from 0.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class EmployeeCategoryRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string CategoryCd { get; set; }
    [DataMember] public int? EmpCount { get; set; }
  }
}
