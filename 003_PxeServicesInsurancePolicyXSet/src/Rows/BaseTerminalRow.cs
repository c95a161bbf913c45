/*
 * Serializable terminal row of a name and int? figures, with no behavior.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BaseTerminalRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string TerminalName { get; set; }
    [DataMember] public int? DistFromGarage { get; set; }
    [DataMember] public int? NumVeh { get; set; }
    /// <summary>
    /// Nothing here checks that SequenceNo is unique across rows.
    /// </summary>
    [DataMember] public int? SequenceNo { get; set; }
    [DataMember] public int? AvgVal { get; set; }
    [DataMember] public int? MaxVal { get; set; }
    /// <summary>
    /// int? holds whole values up to 2147483647, so a fractional amount can't be stored.
    /// </summary>
    [DataMember] public int? LiabLimit { get; set; }
  }
}
