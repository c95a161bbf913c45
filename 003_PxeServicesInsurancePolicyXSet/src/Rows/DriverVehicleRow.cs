/*
 * Data-contract record pairing two id values with a decimal UsePct. Nothing here checks the
 * percentage's range or that the ids exist.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class DriverVehicleRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? DrvRefXSETID { get; set; }
    [DataMember] public int? VehRefXSETID { get; set; }
    [DataMember] public decimal? UsePct { get; set; }
  }
}
