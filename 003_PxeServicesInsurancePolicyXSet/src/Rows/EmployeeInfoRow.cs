/*
 * Data-contract record of one employee's hire, wage, benefit and schedule details. The schedule
 * data comes in two parallel groups, plain and Std-prefixed, followed by last-year totals and
 * worker counts. No member is derived from another.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class EmployeeInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public DateTime? HiredDt { get; set; }
    [DataMember] public string HiredStateCd { get; set; }
    [DataMember] public string EmpStatusCd { get; set; }
    [DataMember] public string OccupationDesc { get; set; }
    [DataMember] public int? NumDependents { get; set; }
    /// <summary>
    /// Rate is a decimal? whose period is given separately by the string RateFreq, and nothing here
    /// converts Rate into AvgWeeklyAmt.
    /// </summary>
    [DataMember] public decimal? Rate { get; set; }
    [DataMember] public string RateFreq { get; set; }
    [DataMember] public decimal? AvgWeeklyAmt { get; set; }
    [DataMember] public string FullPayInd { get; set; }
    [DataMember] public string SalaryContinuedInd { get; set; }
    [DataMember] public string OverTimeInd { get; set; }
    [DataMember] public int? NonOTHPWeek { get; set; }
    [DataMember] public string MealsInd { get; set; }
    [DataMember] public int? NumMeals { get; set; }
    [DataMember] public string RoomInd { get; set; }
    [DataMember] public int? NumDays { get; set; }
    [DataMember] public string TipsInd { get; set; }
    [DataMember] public decimal? AvgTipAmt { get; set; }
    /// <summary>
    /// StartTime and StdStartTime are int?, not DateTime or TimeSpan, so their encoding is set only
    /// by whatever fills the row.
    /// </summary>
    [DataMember] public int? StartTime { get; set; }
    [DataMember] public int? HrPerDay { get; set; }
    [DataMember] public int? HrPerWeek { get; set; }
    [DataMember] public int? DaysPerWeek { get; set; }
    [DataMember] public int? StdStartTime { get; set; }
    [DataMember] public int? StdHrPerDay { get; set; }
    [DataMember] public int? StdHrPerWeek { get; set; }
    [DataMember] public int? StdDaysPerWeek { get; set; }
    [DataMember] public int? NumWeeksLastYr { get; set; }
    /// <summary>
    /// GrsEarningLastYr is int?, unlike the decimal? money fields above, so it cannot hold cents,
    /// and values above 2147483647 do not fit.
    /// </summary>
    [DataMember] public int? GrsEarningLastYr { get; set; }
    [DataMember] public int? NumHrLastYr { get; set; }
    [DataMember] public int? HrPTWeek { get; set; }
    [DataMember] public string PartTimeWorkersInd { get; set; }
    [DataMember] public int? NumPTWorkers { get; set; }
    [DataMember] public int? NumFTWorkers { get; set; }
  }
}
