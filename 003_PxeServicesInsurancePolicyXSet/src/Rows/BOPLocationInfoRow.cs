/*
 * Serializable row of two code strings and a nullable rate group number, with no behavior.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BOPLocationInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string ClsCd { get; set; }
    /// <summary>
    /// RateNo is text, so leading zeros are kept, while RateGrp is int?.
    /// </summary>
    [DataMember] public string RateNo { get; set; }
    [DataMember] public int? RateGrp { get; set; }
  }
}
