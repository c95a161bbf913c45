/*
 * Data-contract record of additional exposure facts: advertising, medical staff and bed counts,
 * employer and pollution codes, three years of gross sales, building and pool counts, and
 * contractor text. It holds values only and derives nothing.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ExcessAdditionalExposureRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string AdvtMediaUsedCd { get; set; }
    [DataMember] public decimal? AdvertisingCostAmt { get; set; }
    [DataMember] public string EmpLiabSubjectToCd { get; set; }
    [DataMember] public int? NumDoctors { get; set; }
    [DataMember] public int? NumNurses { get; set; }
    [DataMember] public int? NumHospitalBeds { get; set; }
    [DataMember] public string EPANo { get; set; }
    [DataMember] public string PollutionCovCd { get; set; }
    /// <summary>
    /// Gross sales for the last one, two and three years are separate decimal? fields, and nothing
    /// here sums or compares them.
    /// </summary>
    [DataMember] public decimal? GrsSaleLastYr { get; set; }
    [DataMember] public decimal? GrsSaleLast2Yrs { get; set; }
    [DataMember] public decimal? GrsSaleLast3Yrs { get; set; }
    /// <summary>
    /// NumStories is decimal? while NumUnits is int?, so a fractional story count is representable.
    /// </summary>
    [DataMember] public decimal? NumStories { get; set; }
    [DataMember] public int? NumUnits { get; set; }
    [DataMember] public int? NumSwimmingPools { get; set; }
    [DataMember] public int? NumDivingBoards { get; set; }
    [DataMember] public string ContractorJobsPerformed { get; set; }
    [DataMember] public string ContractorAgreement { get; set; }
    [DataMember] public string ProtectiveLiabDesc { get; set; }
  }
}
