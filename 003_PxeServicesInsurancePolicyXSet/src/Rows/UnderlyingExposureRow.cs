/*
 * One XSET table row, serialized as a data contract and found by XSetTableBase.KnownTypes for its
 * namespace, its Row suffix and its attribute.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class UnderlyingExposureRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string CovExposure { get; set; }
    [DataMember] public string CovExposureCd { get; set; }
    [DataMember] public int? Seq { get; set; }
  }
}
