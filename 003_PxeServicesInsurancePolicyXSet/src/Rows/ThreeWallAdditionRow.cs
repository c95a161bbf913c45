/*
 * Addition row under ParentXSETID with category, story and basement codes. AddArea is an int while
 * AddTypeAmt is a decimal, so only the amount holds fractions.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ThreeWallAdditionRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string CategoryCd { get; set; }
    [DataMember] public string StoryCd { get; set; }
    [DataMember] public string BasementInd { get; set; }
    [DataMember] public int? AddArea { get; set; }
    [DataMember] public decimal? AddTypeAmt { get; set; }
  }
}
