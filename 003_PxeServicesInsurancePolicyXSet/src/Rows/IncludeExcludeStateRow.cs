/*
 * Records one state code together with an include or exclude code, as a serializable data contract
 * that holds only values.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class IncludeExcludeStateRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string IncludedExcludedCd { get; set; }
    [DataMember] public string StateCd { get; set; }
  }
}
