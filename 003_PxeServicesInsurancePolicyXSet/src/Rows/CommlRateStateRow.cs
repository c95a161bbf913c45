/*
 * Holds one flat record of a state code, a date, an indicator and a code string as a data
 * contract. Alongside the key XSetID it carries three nullable integer ID fields.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlRateStateRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string WorkCompInd { get; set; }
    [DataMember] public string StateCd { get; set; }
    [DataMember] public DateTime? RtDt { get; set; }
    [DataMember] public string NAICCd { get; set; }
  }
}
