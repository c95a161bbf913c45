/*
 * Serializable attachment row of nullable ids and free-text strings, with no behavior.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AttachmentRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Written as PKGRefXSETID in upper case, and that exact casing is the serialized name.
    /// </summary>
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string AttachmentTcd { get; set; }
    [DataMember] public string AttachmentDesc { get; set; }
    [DataMember] public string ResponsibilityCd { get; set; }
    [DataMember] public string AddDesc { get; set; }
  }
}
