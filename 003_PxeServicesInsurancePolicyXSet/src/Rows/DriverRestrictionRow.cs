/*
 * Data-contract record attaching an alias, its alias type and up to three restriction strings to a
 * parent id.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class DriverRestrictionRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string DrvAlias { get; set; }
    /// <summary>
    /// The restrictions are three fixed slots rather than a collection, so a fourth restriction has
    /// no place without adding a member.
    /// </summary>
    [DataMember] public string LicenseRestriction1 { get; set; }
    [DataMember] public string LicenseRestriction2 { get; set; }
    [DataMember] public string LicenseRestriction3 { get; set; }
    [DataMember] public string DrvAliasType { get; set; }
  }
}
