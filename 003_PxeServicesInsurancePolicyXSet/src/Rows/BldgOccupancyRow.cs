/*
 * Serializable occupancy row of flat fields with no behavior. OccupiedPct, AreaOccupied and
 * AreaUnoccupied are stored independently, so nothing keeps them consistent.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class BldgOccupancyRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Held as a string despite the Num prefix, so it must be parsed before any arithmetic.
    /// </summary>
    [DataMember] public string NumUnitsOwnerOccupied { get; set; }
    [DataMember] public string VacantUnoccupiedCd { get; set; }
    [DataMember] public int? OccupiedPct { get; set; }
    [DataMember] public int? AreaOccupied { get; set; }
    [DataMember] public int? AreaUnoccupied { get; set; }
    [DataMember] public string OccupancyDesc { get; set; }
    [DataMember] public string NatureBusinessCd { get; set; }
    [DataMember] public string OperationsDesc { get; set; }
    [DataMember] public int? NumEmp { get; set; }
  }
}
