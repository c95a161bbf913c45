/*
 * Serializable row of vehicle and damage fields for a loss report. All are independent
 * auto-properties with no checks, so VIN, plate and state codes are stored as given.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AutoLossInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public int? CompanyVehNo { get; set; }
    [DataMember] public int? AgencyVehNo { get; set; }
    [DataMember] public string Make { get; set; }
    [DataMember] public string Model { get; set; }
    /// <summary>
    /// int? year; null means no value was supplied, which is distinct from 0.
    /// </summary>
    [DataMember] public int? ModelYr { get; set; }
    [DataMember] public string VehBodyTcd { get; set; }
    [DataMember] public string VIN { get; set; }
    [DataMember] public string LicensePlateNo { get; set; }
    [DataMember] public string RegStateCd { get; set; }
    /// <summary>
    /// int?, so a fractional length such as 25.5 can't be held.
    /// </summary>
    [DataMember] public int? Length { get; set; }
    [DataMember] public string WhereSeenDesc { get; set; }
    [DataMember] public string WhenSeenDesc { get; set; }
    [DataMember] public string OtherInsInd { get; set; }
    [DataMember] public string OtherInsDesc { get; set; }
    [DataMember] public string UsePermissionInd { get; set; }
    [DataMember] public string DriverOwnerInd { get; set; }
    [DataMember] public string DamageDesc { get; set; }
    /// <summary>
    /// decimal? keeps an amount such as 1250.75 exactly.
    /// </summary>
    [DataMember] public decimal? EstmAmt { get; set; }
  }
}
