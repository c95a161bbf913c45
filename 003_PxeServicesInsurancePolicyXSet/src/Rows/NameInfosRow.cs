/*
 * Holds only an id, a reference id, a link indicator and a package reference id.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class NameInfosRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Ends in "Id", not "ID", unlike NameInfoRow's PkgRefXSETID, so the two are written as
    /// different element names.
    /// </summary>
    [DataMember] public int? PkgRefXSETId { get; set; }
  }
}
