/*
 * One XSET table row as a data contract, holding a NAICSCd string and an int? NumEmp beside its
 * RefXSETID.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class WorkCompLocInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string NAICSCd { get; set; }
    [DataMember] public int? NumEmp { get; set; }
  }
}
