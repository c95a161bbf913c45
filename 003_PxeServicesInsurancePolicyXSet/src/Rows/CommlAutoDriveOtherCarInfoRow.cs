/*
 * Data contract for a CommlAutoDriveOtherCarInfo record with XSetID, ParentXSETID and LinkInd, the
 * strings DOCClsCd and FinRespDOCCertInd, and two nullable int counts.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlAutoDriveOtherCarInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string DOCClsCd { get; set; }
    [DataMember] public string FinRespDOCCertInd { get; set; }
    [DataMember] public int? NumIndividualsCovered { get; set; }
    [DataMember] public int? NumEmp { get; set; }
  }
}
