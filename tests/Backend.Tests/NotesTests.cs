/*
 * Tests the notes and calendar services for one agency whose only client is profile 3. Reminder
 * builds reminder notes at day offsets from today, and Add inserts them through InsertNoteWIDs for
 * a list of employees. The tests then check the rows written to NotesHeader, NoteHistory,
 * NoteAssignedEmployees, Appointment and Recurrence. They also check what the reminder, search and
 * appointment calls return to the calling user, employee 11 in these expectations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PxeServices.Crm;
using SISNetUtilities;
using Xunit;

namespace Backend.Tests
{
  public class NotesTests
  {
    private const string Ann = @"notessvc\ann";
    /// <summary>
    /// Read once, so every note and every expected day offset in a run counts from the same
    /// midnight.
    /// </summary>
    private static readonly DateTime Today = DateTime.Today;

    /// <summary>The agency, with the client Acme Ltd (profile 3).</summary>
    private static CDatabase Agency()
    {
      var db = BackEnd.CreateAgency("notessvc");
      db.Execute("INSERT INTO Profile (ProfileID, EntityID, SortName) VALUES (3, 1, 'Acme Ltd')");
      return db;
    }

    /// <summary>
    /// The start is noon on the given day offset, and the end is midnight on endDay, which is 400
    /// days out unless given. The daily interval defaults to 1.
    /// </summary>
    private static Note Reminder(string title, int day, string recurrence = "None", int endDay = 400) => new Note
    {
      Title = title, Text = title + " text", Reminder = true, ReminderStart = Today.AddDays(day).AddHours(12),
      ReminderEnd = Today.AddDays(endDay), RecurrenceType = recurrence, RecurrenceDailyEvery = "1"
    };

    /// <summary>
    /// Every note goes to client 3 with the given employee IDs, and the call returns the new note
    /// ID.
    /// </summary>
    private static int Add(Note note, params int[] employees) =>
      BackEnd.Call<INotes, int>("Notes", Ann, n => n.InsertNoteWIDs(1, 3, 0, 0, note, employees.ToList()));

    [Fact]
    public void InsertNoteAddsANoteToAClient()
    {
      var db = Agency();
      var id = BackEnd.Call<INotes, int>("Notes", Ann, n => n.InsertNote(1, 3, 99, 0, new Note { Title = "Renewal", Text = "Call about it" }));
      // Owner and reference are both client 3, and the title is stored as SubTitle.
      Assert.Equal("3:3:9:Renewal", db.Scalar($"SELECT OwnerID || ':' || RefID || ':' || NoteTypeID || ':' || SubTitle FROM NotesHeader WHERE NoteID = {id}"));
      // The note's text is expected as a single history entry of action type 6.
      Assert.Equal("6:Call about it", db.Scalar($"SELECT string_agg(NoteActionTypeID || ':' || Content, ' ') FROM NoteHistory WHERE NoteID = {id}"));
      // Without a reminder, the assignment to employee 11 carries AppointmentID 0.
      Assert.Equal("11:0", db.Scalar($"SELECT EmployeeID || ':' || AppointmentID FROM NoteAssignedEmployees WHERE NoteID = {id}"));
    }

    [Fact]
    public void InsertNoteWIDsGivesEachEmployeeTheReminderAndItsRecurrence()
    {
      var db = Agency();
      var daily = Reminder("Daily", 5, "Daily");
      daily.RecurrenceDailyEvery = "2";
      var weekly = Reminder("Weekly", 5, "weekly");
      weekly.RecurrenceWeeklyEvery = "1";
      weekly.RecurrenceWeeklyMonday = weekly.RecurrenceWeeklyWednesday = true;
      var yearly = Reminder("Yearly", 5, "Yearly");
      yearly.RecurrenceYearlyInterval = "15";
      yearly.RecurrenceYearlyMonth = "3";
      var ids = new[] { daily, weekly, yearly }.Select(n => Add(n, 11, 12)).ToArray();
      // Each entry reads employee:pattern:day flags:day number:month:every, one per employee and
      // note. Daily every 2 gives pattern 1 with Every 2. The weekly note, passed in lower case,
      // with Monday and Wednesday set gives pattern 2 with DayFlags 10. Yearly interval 15 and
      // month 3 give pattern 4 with DayNo 15 and MonthNo 3.
      Assert.Equal("11:1:0:0:0:2 12:1:0:0:0:2 11:2:10:0:0:1 12:2:10:0:0:1 11:4:0:15:3:0 12:4:0:15:3:0", db.Scalar(
        @"SELECT string_agg(A.OwnerEmployeeID || ':' || R.PatternCde || ':' || R.DayFlags || ':' || R.DayNo || ':' || R.MonthNo || ':' || R.Every,
          ' ' ORDER BY R.RecurrenceID) FROM Recurrence R INNER JOIN Appointment A ON A.AppointmentID = R.AppointmentID WHERE A.CreatedBy = 11"));
      // Three notes for two employees give six distinct appointments, one per employee per note.
      Assert.Equal(6L, db.Scalar("SELECT COUNT(DISTINCT AppointmentID) FROM NoteAssignedEmployees WHERE AppointmentID > 0"));
      // The yearly text names the month.
      Assert.Contains(" 15 of 3, Ending ", (string)db.Scalar($"SELECT Content FROM NoteHistory WHERE NoteID = {ids[2]} AND NoteActionTypeID = 3"));
    }

    [Fact]
    public void GetEmployeeRemindersListsTheCallersRemindersDueByTheDate()
    {
      Agency();
      // The note with no employee list still reaches the caller. The day-20 note falls after the
      // day-10 cutoff, the day-5 note assigned only to employee 12 belongs to another employee,
      // and the last note has no reminder.
      Add(Reminder("Soon", 5));
      Add(Reminder("Later", 20), 11);
      Add(Reminder("Bob's", 5), 12);
      Add(new Note { Title = "No reminder" });
      var reminders = BackEnd.Call<INotes, EmployeeReminderList>("Notes", Ann, n => n.GetEmployeeReminders(1, Today.AddDays(10)));
      Assert.Equal("Soon Client Acme Ltd", string.Join(" | ", reminders.Select(r => r.Title + " " + r.Type + " " + r.ClientName)));
    }

    [Fact]
    public void SimpleSearchFindsNotesByText()
    {
      Agency();
      var id = Add(new Note { Title = "Renewal due" });
      Add(new Note { Title = "Claim follow-up" });
      // Matching ignores case on the title, and a search for the client's name finds both notes
      // the client owns.
      var found = BackEnd.Call<INotes, NoteSearchResultList>("Notes", Ann, n => n.SimpleSearch(1, "RENEW"));
      Assert.Equal(id + " Renewal due Acme Ltd Ann Archer", string.Join(" | ", found.Select(f => f.NoteID + " " + f.NoteTitle + " " + f.NoteLink + " " + f.NoteOwnerName)));
      Assert.Equal(2, BackEnd.Call<INotes, NoteSearchResultList>("Notes", Ann, n => n.SimpleSearch(1, "acme")).Count);
    }

    [Fact]
    public void GetEmployeeAppointmentsReturnsTheRangesAppointmentsAndTheRecurrencesThatLast()
    {
      var db = Agency();
      Add(Reminder("In range", 5));
      Add(Reminder("After", 40));
      var deleted = Add(Reminder("Deleted", 6));
      Add(Reminder("Recurring", 50, "Daily"));
      Add(Reminder("Ended", -10, "Daily", endDay: -1));
      // A weekly series with no end lasts.
      var open = Reminder("Open", -20, "Weekly");
      open.ReminderEnd = default(DateTime);
      open.RecurrenceWeeklyEvery = "1";
      open.RecurrenceWeeklyMonday = true;
      Add(open);
      Add(Reminder("Bob's", 5), 12);
      // Marks the note's appointments deleted directly in the table, so only the with-deleted list
      // shows the day-6 entry, as 6d.
      db.Execute($"UPDATE Appointment SET DeletedBy = 11 WHERE AppointmentID IN (SELECT AppointmentID FROM NoteAssignedEmployees WHERE NoteID = {deleted})");
      // Each appointment shows as the whole-day offset of its start from today, with r for a
      // recurrence and d for deleted. The open weekly series starts at noon 20 days back, and
      // TimeSpan.Days truncates -19.5 to -19. The daily series starting on day 50 still appears
      // because it lasts past the range. The series that ended yesterday, the day-40 note and
      // employee 12's note do not appear.
      Func<bool, string> days = withDeleted => string.Join(" ", BackEnd.Call<ICalendar, AppointmentList>("Calendar", Ann,
        c => c.GetEmployeeAppointments(Today, Today.AddDays(30), withDeleted))
        .Select(a => (a.StartDt - Today).Days + (a.Recurrence != null ? "r" : "") + (a.Deleted ? "d" : "")));
      Assert.Equal("5 -19r 50r", days(false));
      Assert.Equal("5 6d -19r 50r", days(true));
    }
  }
}
