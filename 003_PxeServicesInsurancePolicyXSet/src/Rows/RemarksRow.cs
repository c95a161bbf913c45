/*
 * Remark row referenced by RefXSETID and PkgRefXSETID, pairing NodeName and DataElement with
 * RemarkText. RemarkNo is a string, so a value such as 01 keeps its leading zero.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class RemarksRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PkgRefXSETID { get; set; }
    [DataMember] public string NodeName { get; set; }
    [DataMember] public string RemarkNo { get; set; }
    [DataMember] public string RemarkImpactInd { get; set; }
    [DataMember] public string DataElement { get; set; }
    [DataMember] public string RemarkText { get; set; }
  }
}
