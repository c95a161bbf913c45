/*
 * Serializable row of per-year supplementary rating figures. With no Order set, the data contract
 * serializer writes members alphabetically rather than in declaration order, so moving lines here
 * leaves the wire layout unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class AUTOBSupplRatingRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string WorkCompInd { get; set; }
    [DataMember] public decimal? CurrYrGrossRcpts { get; set; }
    [DataMember] public decimal? NextYrGrossRcpts { get; set; }
    [DataMember] public string GrossRcptsBasisInd { get; set; }
    /// <summary>
    /// Milage is spelled as it stands, and renaming any member changes its serialized name.
    /// </summary>
    [DataMember] public decimal? PrevYrMilage { get; set; }
    [DataMember] public decimal? LastYrMilage { get; set; }
    [DataMember] public decimal? CurrYrMilage { get; set; }
    [DataMember] public decimal? NextYrMilage { get; set; }
    [DataMember] public int? PrevYrPwrUnits { get; set; }
    [DataMember] public int? LastYrPwrUnits { get; set; }
    [DataMember] public int? CurrYrPwrUnits { get; set; }
    [DataMember] public int? NextYrPwrUnits { get; set; }
    [DataMember] public decimal? PrevYrGrossRcpts { get; set; }
    [DataMember] public decimal? LastYrGrossRcpts { get; set; }
    [DataMember] public string RatingStateCD { get; set; }
    /// <summary>
    /// short? holds −32768 to 32767, so a count of 40000 can't be stored in these three members.
    /// </summary>
    [DataMember] public short? NumVehCovered { get; set; }
    [DataMember] public short? NumVehInFleet { get; set; }
    [DataMember] public short? NumVehPDDisc { get; set; }
  }
}
