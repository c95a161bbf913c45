/*
 * Serializable row of plain data-contract properties; no member runs any logic or checks its
 * value.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class APTRRow
  {
    [DataMember] public int XSetID { get; set; }
    /// <summary>
    /// A plain int, not int?, so a missing element deserializes as 0 and no null can be carried.
    /// </summary>
    [DataMember] public int ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string MailingCounty { get; set; }
    [DataMember] public int? InsuredAge { get; set; }
    [DataMember] public string OtherAInfo { get; set; }
    [DataMember] public string CovBound { get; set; }
    [DataMember] public DateTime? SignDt { get; set; }
    [DataMember] public string ProducerSign { get; set; }
  }
}
