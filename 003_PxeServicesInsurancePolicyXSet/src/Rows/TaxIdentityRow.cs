/*
 * Tax identity row under ParentXSETID pairing TaxIdTcd with TaxId. TaxId is kept as a string, so
 * its formatting and leading zeros are preserved.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class TaxIdentityRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string TaxIdTcd { get; set; }
    [DataMember] public string TaxId { get; set; }
  }
}
