/*
 * Test result row under ParentXSETID pairing a SpecificTestCd with a free-text TestResult; both
 * are nullable strings.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class TestResultRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string SpecificTestCd { get; set; }
    [DataMember] public string TestResult { get; set; }
  }
}
