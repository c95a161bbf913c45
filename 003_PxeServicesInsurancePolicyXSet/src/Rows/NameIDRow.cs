/*
 * Holds one name number with a financial info code and number, as a serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class NameIDRow
  {
    [DataMember] public int XSetID { get; set; }
    /// <summary>
    /// Spelled ParentXSetID, unlike the ParentXSETID used in most rows; XML element names are
    /// case-sensitive, so payloads must use this exact casing.
    /// </summary>
    [DataMember] public int? ParentXSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string InsNameNo { get; set; }
    [DataMember] public string FinancialInfoNoCd { get; set; }
    [DataMember] public string FinancialInfoNo { get; set; }
  }
}
