/*
 * Data-contract record of two code strings and a short? Seq, under both a parent id and a
 * PKGRefXSETID. LinkInd is declared before ParentXSETID here, which does not change the
 * alphabetical serialized order.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ExcessAddExposureCoverageRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public short? Seq { get; set; }
    [DataMember] public string EmpLiabSubjectToCd { get; set; }
    [DataMember] public string PollutionCovCd { get; set; }
  }
}
