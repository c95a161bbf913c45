/*
 * Serializable row holding a reference string and a nullable certificate issue date, with no
 * checks on either.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AutoLossNoticeRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// The upper-case PKGRefXSETID is the serialized name.
    /// </summary>
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string RefNo { get; set; }
    [DataMember] public DateTime? CertIssueDt { get; set; }
  }
}
