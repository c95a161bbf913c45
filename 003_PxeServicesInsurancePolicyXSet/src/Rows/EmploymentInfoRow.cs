/*
 * Data-contract record of an occupation code, its description and three year counts under a parent
 * id.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class EmploymentInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string OccupationClsCd { get; set; }
    [DataMember] public string OccupationDesc { get; set; }
    /// <summary>
    /// The year counts are byte?, so each holds 0 to 255 or null.
    /// </summary>
    [DataMember] public byte? EmployedYrs { get; set; }
    [DataMember] public byte? CurEmpYrs { get; set; }
    [DataMember] public byte? PrevOccupationYrs { get; set; }
  }
}
