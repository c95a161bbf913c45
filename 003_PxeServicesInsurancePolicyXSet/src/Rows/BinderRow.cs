/*
 * Serializable binder row whose effective and expiration dates are DateTime?, with their times
 * kept in separate strings; nothing checks that EffDt comes before ExpDt.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BinderRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string AgencyBinderNo { get; set; }
    [DataMember] public string NewBinderInd { get; set; }
    [DataMember] public string BinderPurposeCd { get; set; }
    [DataMember] public string FrmNo { get; set; }
    [DataMember] public string NonSCInd { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    /// <summary>
    /// A string, so any time text is kept as sent, and it is never merged into EffDt here.
    /// </summary>
    [DataMember] public string EffectiveTime { get; set; }
    [DataMember] public DateTime? ExpDt { get; set; }
    [DataMember] public string ExpirationTime { get; set; }
    [DataMember] public string InsSelUMInd { get; set; }
    [DataMember] public string InsSelUNDUMInd { get; set; }
  }
}
