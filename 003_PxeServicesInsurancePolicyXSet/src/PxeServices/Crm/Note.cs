using System;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// A note to add, with its reminder and the reminder's recurrence. The service calls ToLower on the text fields,
  /// so they start empty, and a note recurs only when RecurrenceType says so.
  /// </summary>
  [DataContract]
  public class Note
  {
    [DataMember] public string Title { get; set; } = "";
    [DataMember] public string Text { get; set; } = "";
    [DataMember] public int Assigned { get; set; }
    [DataMember] public bool Reminder { get; set; }
    [DataMember] public DateTime ReminderStart { get; set; }
    [DataMember] public DateTime ReminderEnd { get; set; }
    /// <summary>"None", "Daily", "Weekly", "Monthly" or "Yearly".</summary>
    [DataMember] public string RecurrenceType { get; set; } = "None";
    [DataMember] public string RecurrenceDailyType { get; set; } = "";
    [DataMember] public string RecurrenceDailyEvery { get; set; } = "";
    [DataMember] public string RecurrenceWeeklyEvery { get; set; } = "";
    [DataMember] public bool RecurrenceWeeklySunday { get; set; }
    [DataMember] public bool RecurrenceWeeklyMonday { get; set; }
    [DataMember] public bool RecurrenceWeeklyTuesday { get; set; }
    [DataMember] public bool RecurrenceWeeklyWednesday { get; set; }
    [DataMember] public bool RecurrenceWeeklyThursday { get; set; }
    [DataMember] public bool RecurrenceWeeklyFriday { get; set; }
    [DataMember] public bool RecurrenceWeeklySaturday { get; set; }
    [DataMember] public string RecurrenceMonthlyInterval { get; set; } = "";
    [DataMember] public string RecurrenceMonthlyDays { get; set; } = "";
    [DataMember] public string RecurrenceMonthlyEvery { get; set; } = "";
    [DataMember] public string RecurrenceYearlyInterval { get; set; } = "";
    [DataMember] public string RecurrenceYearlyDays { get; set; } = "";
    [DataMember] public string RecurrenceYearlyMonth { get; set; } = "";
  }
}
