/*
 * One XSET table row as a data contract for XSetTableBase.KnownTypes to register; its counts and
 * distances are byte?, so each stays within 0 to 255.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class YoungDriverRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string Make { get; set; }
    [DataMember] public string Model { get; set; }
    [DataMember] public int? ModelYr { get; set; }
    /// <summary>
    /// DrivingYrs and DrivingMonths are two separate byte? members; nothing here combines or
    /// normalizes them, so 1 and 14 are kept as given.
    /// </summary>
    [DataMember] public byte? DrivingYrs { get; set; }
    [DataMember] public byte? DrivingMonths { get; set; }
    [DataMember] public string OwnOrPurchaseInd { get; set; }
    [DataMember] public string ResdWithParentsInd { get; set; }
    [DataMember] public string AttendSchoolInd { get; set; }
    [DataMember] public string MaxGradeCompleted { get; set; }
    [DataMember] public string HighSchoolGradeAvg { get; set; }
    [DataMember] public string CollegeGradeAvg { get; set; }
    [DataMember] public string ExpelledEtcInd { get; set; }
    [DataMember] public string DrvTrainingCd { get; set; }
    [DataMember] public string ParentLimitationsInd { get; set; }
    [DataMember] public string AllowOthersInd { get; set; }
    [DataMember] public byte? DistOWToSchool { get; set; }
    [DataMember] public byte? DaysDrvPWToSchool { get; set; }
    /// <summary>
    /// byte? here, while VehicleInfoRow holds DistOWToWork as short?, so a value such as 300 fits
    /// there but not here.
    /// </summary>
    [DataMember] public byte? DistOWToWork { get; set; }
    [DataMember] public byte? DaysDrvPWToWork { get; set; }
    [DataMember] public string ModifiedSEInd { get; set; }
    [DataMember] public string DeclinedCNRInd { get; set; }
    [DataMember] public string LicenseSRInd { get; set; }
    [DataMember] public string TicketReceivedInd { get; set; }
    [DataMember] public string InAccInd { get; set; }
    [DataMember] public string ArrestedDetainedInd { get; set; }
    /// <summary>
    /// A string kept apart from SignedDt; the class does not tie one to the other.
    /// </summary>
    [DataMember] public string SignatureInd { get; set; }
    [DataMember] public DateTime? SignedDt { get; set; }
  }
}
