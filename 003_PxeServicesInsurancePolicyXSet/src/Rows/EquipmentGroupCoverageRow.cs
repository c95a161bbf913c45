/*
 * Data-contract record holding two free-text strings, OperationType and OperationTerritory, under
 * a parent id. Neither string is checked against any list here.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class EquipmentGroupCoverageRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string OperationType { get; set; }
    [DataMember] public string OperationTerritory { get; set; }
  }
}
