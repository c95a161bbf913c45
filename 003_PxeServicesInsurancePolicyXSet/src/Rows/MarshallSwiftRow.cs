/*
 * Holds one sequenced identifier entry with an element id and format code, as a serializable data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class MarshallSwiftRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? SequenceNo { get; set; }
    /// <summary>
    /// A string, so the value is passed through as text.
    /// </summary>
    [DataMember] public string Series80Id { get; set; }
    [DataMember] public string ElementId { get; set; }
    [DataMember] public string FormatCd { get; set; }
  }
}
