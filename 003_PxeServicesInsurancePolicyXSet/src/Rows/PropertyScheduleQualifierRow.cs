/*
 * Holds one qualifier under the parent given by ParentXSETID. It pairs a QualifierTcd with a
 * string QualifierInd and a nullable int QualifierValue.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PropertyScheduleQualifierRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string QualifierTcd { get; set; }
    [DataMember] public string QualifierInd { get; set; }
    [DataMember] public int? QualifierValue { get; set; }
  }
}
