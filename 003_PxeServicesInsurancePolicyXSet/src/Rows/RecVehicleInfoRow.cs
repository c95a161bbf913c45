/*
 * Vehicle description row referenced by RefXSETID. Make, Model and VehBodyTCd are text, while
 * CompanyVehNo and ModelYr are nullable ints, so a missing year serializes as nil rather than 0.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class RecVehicleInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? CompanyVehNo { get; set; }
    [DataMember] public string Make { get; set; }
    [DataMember] public string Model { get; set; }
    [DataMember] public int? ModelYr { get; set; }
    [DataMember] public string VehBodyTCd { get; set; }
  }
}
