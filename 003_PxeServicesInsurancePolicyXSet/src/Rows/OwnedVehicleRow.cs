/*
 * Holds one company vehicle number with an owned-vehicle indicator and the row's ids, as a
 * serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class OwnedVehicleRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? CompanyVehNo { get; set; }
    [DataMember] public string OwnedVehInd { get; set; }
  }
}
