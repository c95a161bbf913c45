/*
 * Data-contract record of driver numbers, text ids and a hire date. Every member is nullable
 * except XSetID, which serializes as 0 when never set.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class DriverInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public int? AgencyDrvNo { get; set; }
    [DataMember] public int? CompanyDrvNo { get; set; }
    [DataMember] public string FixedId { get; set; }
    [DataMember] public string IntlDrvLic { get; set; }
    [DataMember] public int? VehPrincipalDrv { get; set; }
    /// <summary>
    /// HiredDt is DateTime? with no Kind rule here, so the serializer writes whatever Kind the
    /// assigned value carries.
    /// </summary>
    [DataMember] public DateTime? HiredDt { get; set; }
    [DataMember] public string Experience { get; set; }
  }
}
