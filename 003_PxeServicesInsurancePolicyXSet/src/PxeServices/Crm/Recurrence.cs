using System;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// How an appointment repeats: the pattern (1 daily, 2 weekly, 3 monthly, 4 yearly), the weekdays (Sunday 1 ...
  /// Saturday 64), the ordinal (1 first ... 5 last) and kind of day, the day and month numbers, every how many days,
  /// weeks or months, and the end (DateTime.MaxValue: never).
  /// </summary>
  [DataContract]
  public class Recurrence
  {
    [DataMember] public int RecurrenceId { get; set; }
    [DataMember] public byte PatternCde { get; set; }
    [DataMember] public byte DayFlags { get; set; }
    [DataMember] public byte IterationCde { get; set; }
    [DataMember] public byte IntervalCde { get; set; }
    [DataMember] public byte DayNo { get; set; }
    [DataMember] public byte MonthNo { get; set; }
    [DataMember] public byte Every { get; set; }
    [DataMember] public DateTime EndDt { get; set; }
  }
}
