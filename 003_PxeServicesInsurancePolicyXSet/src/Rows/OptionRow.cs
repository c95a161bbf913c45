/*
 * Holds one option entry with an option code, benefits code, description code and numeric value,
 * as a serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class OptionRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string OptionCd { get; set; }
    [DataMember] public string BenefitsCd { get; set; }
    [DataMember] public string OptionDescCd { get; set; }
    [DataMember] public decimal? OptionValue { get; set; }
  }
}
