/*
 * Serializable row of nullable fields with no behavior; the data contract serializer writes and
 * reads each [DataMember] property under its own name, so renaming a property changes its element
 * name.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class APTGeneralRow
  {
    /// <summary>
    /// Non-nullable, so a row with no value set carries 0 here, never null.
    /// </summary>
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? BalanceDue { get; set; }
    [DataMember] public string Section2Cov { get; set; }
    [DataMember] public string LossIn3Yrs { get; set; }
    [DataMember] public int? HistoryAmt { get; set; }
    [DataMember] public string APTCustomerCd { get; set; }
    [DataMember] public string NewRenewalInd { get; set; }
    [DataMember] public string RtgState { get; set; }
    [DataMember] public string ProducerNameCd { get; set; }
    [DataMember] public string APTFrmId { get; set; }
    [DataMember] public string WIPNo { get; set; }
  }
}
