/*
 * Serializable row of a direction code, an int? distance and a free-text description, with no
 * behavior.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BldgExposuresRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string DirectionTcd { get; set; }
    /// <summary>
    /// int?, so fractional distances can't be held.
    /// </summary>
    [DataMember] public int? Distance { get; set; }
    [DataMember] public string Description { get; set; }
  }
}
