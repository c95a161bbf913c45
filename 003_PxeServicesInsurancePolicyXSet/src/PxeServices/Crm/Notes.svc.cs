/*
 * Records notes, with optional calendar reminders, in a database through stored procedures, and
 * also reads an employee's reminder list and runs a simple note search. Both insert methods follow
 * the same path. GetNoteTypes turns the referenced object type into a note type, then the note
 * header is created to obtain the new note ID. When the note asks for a reminder, an appointment
 * is added, and for repeating reminders so is a recurrence row whose codes come from the private
 * get* helpers. Assignment and history rows keyed on the new ID follow, so the header insert must
 * come first. Each method creates its own CallContext, which supplies both the current employee ID
 * and the Agency.DatabaseProxy that runs every command, so no state is shared between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PxeServices.Documents;

namespace PxeServices.Crm
{
    /// <summary>
    /// Allowed lets the service run whether or not the host turns on ASP.NET compatibility mode,
    /// without requiring it; the ServiceBehavior Namespace sets the XML namespace used in the
    /// service's contract metadata.
    /// </summary>
    [System.ServiceModel.Activation.AspNetCompatibilityRequirementsAttribute(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    [System.ServiceModel.ServiceBehavior(Namespace = "http://crm-services.example")]
    public class Notes : INotes
    {
        /// <summary>
        /// Reads every row of the note type lookup and returns the NoteTypeID whose description,
        /// lowercased, matches the given object type; the first matching row wins. If nothing
        /// matches, it returns the ID of the last row described "client", or 9 when there is none.
        /// Example: for refIDType Claim with rows (9,"Client") then (4,"Claim"), the loop records 9
        /// as the fallback on the first row and returns 4 on the second; with only (9,"Client") it
        /// returns 9.
        /// </summary>
        private static int GetNoteTypes(int refIDType)
        {
            SqlCommand cmdType = new SqlCommand();
            CallContext cc = new CallContext();

            // The procedure takes no parameters; only its NoteTypeID and Description columns are
            // used below.
            cmdType.CommandText = "sSYS_LookupTables_NoteType";
            cmdType.CommandType = CommandType.StoredProcedure;
            int defaultType = 9; //9  is client note type

            // The using block disposes the reader even when a match returns from inside the loop.
            using (IDataReader dataReaderType = cc.Agency.DatabaseProxy.ExecuteReader(cmdType))
            {
                while (dataReaderType.Read())
                {
                    // The ordinals are looked up again on every row; the second argument is the
                    // default passed for the column, 0 for the ID and an empty string for the
                    // description.
                    int noteTypeId = dataReaderType.GetDefaultableInt32(dataReaderType.GetOrdinal("NoteTypeID"), 0);
                    string description = dataReaderType.GetDefaultableString(dataReaderType.GetOrdinal("Description"), string.Empty);

                    // Rows with an empty description are skipped entirely, so they can neither
                    // match a type nor become the client fallback.
                    if (!string.IsNullOrEmpty(description))
                    {
                        // The fallback is updated before the type checks below, so a later
                        // "client" row overwrites an earlier one, and the same row can still be
                        // returned by the Client check further down.
                        if (description.ToLower().Equals("client"))
                        {
                            defaultType = noteTypeId;
                        }
                        // Claim and Service objects share the single "claim" note type.
                        if (((refIDType == (int)TFObjectTypes.Claim || refIDType == (int)TFObjectTypes.Service) && description.ToLower().Equals("claim")))
                        {
                            return noteTypeId;
                        }

                        // 3 is LOB policy
                        // 12 is Status Ban (was Policy)
                        if ((refIDType == (int)TFObjectTypes.Policy || refIDType == (int)TFObjectTypes.StatusBan) && (description.ToLower().Equals("policy")))
                        {
                            return noteTypeId;
                        }
                        // The remaining checks each pair one object type with the description of
                        // the same name; object types not listed in any check never return early
                        // and always get the client fallback.
                        if (refIDType == (int)TFObjectTypes.Contact && (description.ToLower().Equals("contact")))
                        {
                            return noteTypeId;
                        }
                        if (refIDType == (int)TFObjectTypes.Individual && (description.ToLower().Equals("individual")))
                        {
                            return noteTypeId;
                        }
                        // For a Client object the first "client" row is returned here, whereas the
                        // fallback would have kept the last one.
                        if (refIDType == (int)TFObjectTypes.Client && (description.ToLower().Equals("client")))
                        {
                            return noteTypeId;
                        }
                        if (refIDType == (int)TFObjectTypes.Prospect && (description.ToLower().Equals("prospect")))
                        {
                            return noteTypeId;
                        }
                        if (refIDType == (int)TFObjectTypes.Submission && (description.ToLower().Equals("submission")))
                        {
                            return noteTypeId;
                        }
                    }
                }
            }

            // Reached only after the whole lookup was read without a type-specific match.
            return defaultType;
        }

        /// <summary>
        /// Creates a note and returns its new ID. The steps run in a fixed order: header (which
        /// yields noteId), then for reminders the appointment (which yields appID) and, if
        /// repeating, the recurrence; then the assignment row, an optional reminder history row and
        /// the note-text history row. Failures in the header, appointment and recurrence steps are
        /// rethrown with a descriptive prefix and the original as inner exception, while failures
        /// in the later steps propagate unwrapped. A null RecurrenceType makes the ToLower calls
        /// throw, and the assignment step always reads it, even when Reminder is false.
        /// </summary>
        public int InsertNote(int entityID, int profileID, int refID, int refIDType, Note note)
        {
            SqlCommand SQLCommand;

            var callContext = new CallContext();

            // Starts at 0 and is sent as @NoteID to the header procedure; the real ID comes back
            // through the @NoteIDNew output parameter.
            int noteId = 0;
            // Stays 0 when the note has no reminder or when the appointment procedure returns no
            // row, and that 0 is what the assignment row then receives.
            int appID = 0;

            var employeeId = callContext.EmployeeId;

            // Any Assigned value supplied by the caller is replaced, so the appointment owner and
            // the assigned employee are always the current employee.
            note.Assigned = employeeId;

            // Looked up with the original refIDType before refID is remapped below; the remap
            // changes only refID, never the type.
            int noteTypeID = GetNoteTypes(refIDType);

            // Claim, Service, Policy and StatusBan objects keep the refID the caller passed; only
            // the five people-like types listed here take profileID.
            if (refIDType == (int)TFObjectTypes.Contact || refIDType == (int)TFObjectTypes.Individual || refIDType == (int)TFObjectTypes.Client || refIDType == (int)TFObjectTypes.Prospect || refIDType == (int)TFObjectTypes.Submission)
            {
                // Original refID was the individual person ID of the contact, was causing a foreign key constraint 
                // When inserting into Notes_RefType table. Setting refID the same as profileID since Notes_RefType requires a RefID to be valid Contact ID
                // and in these case the Contact ID is the same as Individual ID
                refID = profileID;
            }

            // Sent wherever the procedures need a date that has no real value: LastReminderDt,
            // DeletedDt, and EndDt when the reminder has no end date.
            DateTime agentBasis = new DateTime(1899, 12, 30);

            // Only the header insert is inside this try, so only its failure carries the "Error
            // creating note" prefix.
            try
            {
                SQLCommand = new SqlCommand();

                SQLCommand.CommandText = "sNote_ModNotesHeader";

                SQLCommand.CommandType = CommandType.StoredProcedure;
                SQLCommand.Parameters.Add("@EntityID", SqlDbType.Int);
                // Each Add is followed by setting the value of the parameter just added, found as
                // the last one in the collection, so the order of each Add and its value line must
                // stay paired.
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = entityID;
                SQLCommand.Parameters.Add("@NoteID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = noteId;
                SQLCommand.Parameters.Add("@NoteTitleID", System.Data.SqlDbType.Int);
                // NoteTitleID is always 0; the note's title text travels separately as @SubTitle.
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                SQLCommand.Parameters.Add("@OwnerID", System.Data.SqlDbType.Int);
                // The note is owned by profileID, while refID says what object it refers to.
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = profileID;
                SQLCommand.Parameters.Add("@RefID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = refID;
                SQLCommand.Parameters.Add("@NoteTypeID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = noteTypeID;
                SQLCommand.Parameters.Add("@NoteSubType", System.Data.SqlDbType.VarChar);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = "";
                SQLCommand.Parameters.Add("@EmployeeID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = employeeId;
                SQLCommand.Parameters.Add("@UpdatedDate", System.Data.SqlDbType.DateTime);
                // Header and history timestamps use the server's local time, whereas the reminder
                // dates sent to the calendar procedures are converted to UTC.
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = DateTime.Now;
                SQLCommand.Parameters.Add("@SubTitle", System.Data.SqlDbType.VarChar);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.Title;
                SQLCommand.Parameters.Add("@AllowClearOnDownload", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                SQLCommand.Parameters.Add("@NoteIDNew", System.Data.SqlDbType.Int);
                // No value is set on the output parameter; after execution its Value holds what
                // the procedure wrote.
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Direction = ParameterDirection.Output;

                callContext.Agency.DatabaseProxy.ExecuteNonQuery(SQLCommand);
                // The cast unboxes the output value, so if the procedure leaves it as DBNull this
                // throws InvalidCastException, which the catch below wraps.
                noteId = (int)SQLCommand.Parameters["@NoteIDNew"].Value;
            }
            catch (Exception e)
            {
                // The inner exception is kept, so the database error and stack remain available to
                // callers behind the added prefix.
                throw new Exception("Error creating note. Reason: " + e.Message, e);
            }

            // Only reminders create calendar data; without one, no appointment or recurrence is
            // written and appID stays 0.
            if (note.Reminder)
            {
                try
                {

                    SQLCommand = new SqlCommand();
                    SQLCommand.CommandText = "sCAL_AddAppointment";
                    SQLCommand.CommandType = CommandType.StoredProcedure;
                    SQLCommand.Parameters.Add("@OwnerEmployeeID", System.Data.SqlDbType.Int);
                    // This is the current employee, set on note.Assigned above.
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.Assigned;
                    SQLCommand.Parameters.Add("@StartDt", System.Data.SqlDbType.DateTime);
                    // ToUniversalTime treats a DateTime whose Kind is Local or Unspecified as
                    // server-local time and shifts it by the server's UTC offset; a value already
                    // marked Utc is left as it is.
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderStart.ToUniversalTime();
                    SQLCommand.Parameters.Add("@Duration", System.Data.SqlDbType.Int);
                    // The appointment duration and the all-day flag below are fixed and do not
                    // come from the note.
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                    SQLCommand.Parameters.Add("@AllDayInd", System.Data.SqlDbType.Bit);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;

                    // Only "none", in any casing, marks a one-off reminder; every other value,
                    // including text not recognised by the recurrence code, sets the recurring
                    // bit.
                    if (note.RecurrenceType.ToLower() == "none")
                    {
                        SQLCommand.Parameters.Add("@ReoccurringInd", System.Data.SqlDbType.Bit);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                    }
                    else
                    {
                        SQLCommand.Parameters.Add("@ReoccurringInd", System.Data.SqlDbType.Bit);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                    }

                    SQLCommand.Parameters.Add("@ReminderCde", System.Data.SqlDbType.SmallInt);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                    SQLCommand.Parameters.Add("@ReminderValue", System.Data.SqlDbType.Int);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                    SQLCommand.Parameters.Add("@LastReminderDt", System.Data.SqlDbType.DateTime);
                    // agentBasis has Kind Unspecified, so it is shifted by the server's offset: on
                    // a server at UTC+2, midnight becomes 22:00 on the previous day, and the
                    // stored value depends on where the service runs.
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = agentBasis.ToUniversalTime();
                    SQLCommand.Parameters.Add("@Title", System.Data.SqlDbType.VarChar);
                    // The appointment always gets the fixed title "Note Title"; the note's own
                    // title is sent only with the header.
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = "Note Title";
                    SQLCommand.Parameters.Add("@Description", System.Data.SqlDbType.VarChar);
                    // Description and Location below are sent as database NULL through
                    // DBNull.Value rather than as empty text.
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = System.DBNull.Value;
                    SQLCommand.Parameters.Add("@NotifiedOthersInd", System.Data.SqlDbType.Bit);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                    SQLCommand.Parameters.Add("@DisplayAsCde", System.Data.SqlDbType.Int);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                    SQLCommand.Parameters.Add("@PrivateInd", System.Data.SqlDbType.Bit);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                    SQLCommand.Parameters.Add("@GUIOptionCde", System.Data.SqlDbType.Int);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                    SQLCommand.Parameters.Add("@GUIFlags", System.Data.SqlDbType.Int);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                    SQLCommand.Parameters.Add("@CreatedBy_EmployeeID", System.Data.SqlDbType.Int);
                    // The creator is the current employee; the owner above is note.Assigned, which
                    // here is the same person.
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = employeeId;
                    SQLCommand.Parameters.Add("@DeletedBy_EmployeeID", System.Data.SqlDbType.Int);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = DBNull.Value;
                    SQLCommand.Parameters.Add("@DeletedDt", System.Data.SqlDbType.DateTime);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = agentBasis.ToUniversalTime();
                    SQLCommand.Parameters.Add("@MeetingInd", System.Data.SqlDbType.TinyInt);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                    SQLCommand.Parameters.Add("@Location", System.Data.SqlDbType.VarChar);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = System.DBNull.Value;

                    // Only the first column of the first row is read, as a decimal, so the
                    // procedure's result column must be of a decimal type; if no row comes back,
                    // appID stays 0.
                    using (IDataReader dataReader = callContext.Agency.DatabaseProxy.ExecuteReader(SQLCommand))
                    {
                        if (dataReader.Read())
                        {
                            appID = Convert.ToInt32(dataReader.GetDecimal(0));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while building or running the appointment call, including the
                    // decimal read, gets this prefix.
                    throw new Exception("Error creating appointment. Reason: " + ex.Message, ex);
                }


                // Runs only after the appointment exists, because the recurrence row is keyed on
                // appID.
                if (note.RecurrenceType.ToLower() != "none")
                {
                    // All three are assigned on every path below before being sent.
                    int dayFlags, iterationCde, intervalCde;
                    try
                    {
                        SQLCommand = new SqlCommand();
                        SQLCommand.CommandText = "sCAL_AddReccurence";
                        SQLCommand.CommandType = CommandType.StoredProcedure;
                        SQLCommand.Parameters.Add("@AppointmentID", System.Data.SqlDbType.Int);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = appID;
                        // PatternCde is 1 for daily, 2 for weekly, 3 for monthly, and 4 for
                        // everything else, which covers "yearly" and any unrecognised text.
                        if (note.RecurrenceType.ToLower() == "daily")
                        {
                            SQLCommand.Parameters.Add("@PatternCde", System.Data.SqlDbType.TinyInt);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                        }
                        else if (note.RecurrenceType.ToLower() == "weekly")
                        {
                            SQLCommand.Parameters.Add("@PatternCde", System.Data.SqlDbType.TinyInt);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 2;
                        }
                        else if (note.RecurrenceType.ToLower() == "monthly")
                        {
                            SQLCommand.Parameters.Add("@PatternCde", System.Data.SqlDbType.TinyInt);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 3;
                        }
                        else
                        {
                            SQLCommand.Parameters.Add("@PatternCde", System.Data.SqlDbType.TinyInt);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 4;
                        }
                        // Weekly recurrences take the ticked weekdays; a daily "weekday"
                        // recurrence takes the fixed weekday mask; everything else starts at 0 and
                        // may be replaced below.
                        if (note.RecurrenceType.ToLower() == "weekly")
                        {
                            dayFlags = getDayFlags(note);
                        }
                        else if (note.RecurrenceType.ToLower() == "daily" && note.RecurrenceDailyType.ToLower() == "weekday")
                        {
                            // 62 is Monday 2 + Tuesday 4 + Wednesday 8 + Thursday 16 + Friday 32,
                            // the same bit values getDayFlags uses.
                            dayFlags = 62;
                        }
                        else
                        {
                            dayFlags = 0;
                        }

                        // Only monthly and yearly recurrences have an ordinal such as "first" or
                        // "last"; a numeric day gives 0 here.
                        if (note.RecurrenceType.ToLower() == "monthly" || note.RecurrenceType.ToLower() == "yearly")
                        {
                            iterationCde = getIterationCde(note);
                        }
                        else
                        {
                            iterationCde = 0;
                        }

                        // The interval code is looked up only when an ordinal was recognised;
                        // otherwise it stays 0 and the values are read as a numeric day below. The
                        // Int16 conversions only narrow values that are between 0 and 64 here.
                        if (Convert.ToInt16(iterationCde) != 0)
                        {
                            intervalCde = getIntervalCde(note);
                        }
                        else
                        {
                            intervalCde = 0;
                        }
                        // Interval 4 means a named weekday, so the day mask is replaced by that
                        // single day's bit. Example: monthly "second" "tuesday" gives iterationCde
                        // 2, intervalCde 4, dayFlags 4.
                        if (Convert.ToInt16(intervalCde) == 4)
                        {
                            dayFlags = getMonthlyYearlyDayFlags(note);
                        }

                        int dayNo, monthNo, every;

                        // All three codes at 0 means a plain day number (monthly or yearly) or a
                        // daily every-N-days pattern. Weekly is excluded by the type test, and a
                        // daily "weekday" pattern is excluded because its dayFlags is 62.
                        if (Convert.ToInt16(iterationCde) == 0 && Convert.ToInt16(intervalCde) == 0 && Convert.ToInt16(dayFlags) == 0 && (note.RecurrenceType.ToLower() == "monthly" || note.RecurrenceType.ToLower() == "yearly" || note.RecurrenceType.ToLower() == "daily"))
                        {
                            if (note.RecurrenceType.ToLower() == "monthly")
                            {
                                // RecurrenceMonthlyInterval is text; when it is not an ordinal it
                                // must parse as a number, otherwise Convert.ToInt32 throws
                                // FormatException, wrapped below as a recurrence error. Example:
                                // interval "15", every "2" gives dayNo 15, monthNo 0, every 2.
                                dayNo = Convert.ToInt32(note.RecurrenceMonthlyInterval);
                                monthNo = 0;
                                every = Convert.ToInt32(note.RecurrenceMonthlyEvery);
                            }
                            else if (note.RecurrenceType.ToLower() == "yearly")
                            {
                                // A yearly day-number pattern sends both the day and the month,
                                // with every left at 0.
                                dayNo = Convert.ToInt32(note.RecurrenceYearlyInterval);
                                monthNo = Convert.ToInt32(note.RecurrenceYearlyMonth);
                                every = 0;
                            }
                            else
                            {
                                dayNo = 0;
                                monthNo = 0;
                                // Daily every N days: only every is sent, taken from
                                // RecurrenceDailyEvery.
                                every = Convert.ToInt32(note.RecurrenceDailyEvery);
                            }
                        }
                        else
                        {
                            // Reached for weekly patterns, ordinal monthly or yearly patterns,
                            // daily "weekday" patterns and unrecognised types; dayNo is always 0
                            // on this path.
                            if (note.RecurrenceType.ToLower() == "weekly")
                            {
                                dayNo = 0;
                                monthNo = 0;
                                every = Convert.ToInt32(note.RecurrenceWeeklyEvery);
                            }
                            else if (note.RecurrenceType.ToLower() == "yearly")
                            {
                                dayNo = 0;
                                // A yearly ordinal pattern keeps the month but no repeat count,
                                // since the ordinal and weekday are carried by the codes above.
                                monthNo = Convert.ToInt32(note.RecurrenceYearlyMonth);
                                every = 0;
                            }
                            else
                            {
                                dayNo = 0;
                                monthNo = 0;
                                if (note.RecurrenceType.ToLower() == "monthly")
                                {
                                    // A monthly ordinal pattern keeps its repeat count; daily
                                    // "weekday" patterns and unrecognised types fall to every = 0.
                                    every = Convert.ToInt32(note.RecurrenceMonthlyEvery);
                                }
                                else
                                {
                                    every = 0;
                                }
                            }
                        }

                        // All six values go out as TinyInt, so each must fit in 0 to 255; dayFlags
                        // is at most 127, when all seven weekdays are ticked.
                        SQLCommand.Parameters.Add("@DayFlags", System.Data.SqlDbType.TinyInt);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = dayFlags;
                        SQLCommand.Parameters.Add("@IterationCde", System.Data.SqlDbType.TinyInt);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = iterationCde;
                        SQLCommand.Parameters.Add("@IntervalCde", System.Data.SqlDbType.TinyInt);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = intervalCde;
                        SQLCommand.Parameters.Add("@DayNo", System.Data.SqlDbType.TinyInt);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = dayNo;
                        SQLCommand.Parameters.Add("@MonthNo", System.Data.SqlDbType.TinyInt);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = monthNo;
                        SQLCommand.Parameters.Add("@Every", System.Data.SqlDbType.TinyInt);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = every;
                        // An unset DateTime (0001-01-01) is recognised by comparing the date
                        // itself, whatever the culture, and the fixed agentBasis date is sent.
                        if (note.ReminderEnd.Date != DateTime.MinValue)
                        {
                            SQLCommand.Parameters.Add("@EndDt", System.Data.SqlDbType.DateTime);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderEnd.ToUniversalTime();
                        }
                        else
                        {
                            SQLCommand.Parameters.Add("@EndDt", System.Data.SqlDbType.DateTime);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = agentBasis.ToUniversalTime();
                        }

                        // Nothing is read back; the recurrence is linked to the appointment only
                        // through @AppointmentID.
                        callContext.Agency.DatabaseProxy.ExecuteNonQuery(SQLCommand);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Error creating recurrence. Reason: " + e.Message, e);
                    }
                }
            }

                // Runs for every note, reminder or not, and outside any try, so its failure
                // propagates unwrapped; without a reminder @AppointmentID is 0.
                SQLCommand = new SqlCommand();
                SQLCommand.CommandText = "sNOTE_ModNoteAssignedEmployees";
                SQLCommand.CommandType = CommandType.StoredProcedure;
                SQLCommand.Parameters.Add("@ActionFlag", System.Data.SqlDbType.TinyInt);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                SQLCommand.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = entityID;
                SQLCommand.Parameters.Add("@NoteID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = noteId;
                SQLCommand.Parameters.Add("@EmployeeID", System.Data.SqlDbType.Int);
                // Always the current employee here, because note.Assigned was overwritten at the
                // start.
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.Assigned;
                SQLCommand.Parameters.Add("@AppointmentID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = appID;

                if (note.RecurrenceType.ToLower() != "none")
                {
                    SQLCommand.Parameters.Add("@ReminderDesc", System.Data.SqlDbType.VarChar);
                    // The description starts with ReminderStart as a short date in the server's
                    // culture, then the text from getRecurrenceDescription, giving a form such as
                    // "<date> - Recurrence: Every 2 days, Ending <date>".
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderStart.ToShortDateString() + " - " + getRecurrenceDescription(note);
                }
                else
                {
                    SQLCommand.Parameters.Add("@ReminderDesc", System.Data.SqlDbType.VarChar);
                    // Non-repeating notes get "<date> - None"; ReminderStart is formatted even
                    // when the note has no reminder.
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderStart.ToShortDateString() + " - " + "None";
                }

                SQLCommand.Parameters.Add("@PriorityInd", System.Data.SqlDbType.TinyInt);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                SQLCommand.Parameters.Add("@AssignTs", System.Data.SqlDbType.DateTime);
                // Server local time, like the other bookkeeping timestamps.
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = System.DateTime.Now;
                callContext.Agency.DatabaseProxy.ExecuteNonQuery(SQLCommand);

            // The reminder history row is written only for reminders, and before the note-text
            // row, so for one note it always precedes the text entry.
            if (note.Reminder)
            {


                SQLCommand = new SqlCommand();
                SQLCommand.CommandText = "sNOTE_ModNoteHistory";
                SQLCommand.CommandType = CommandType.StoredProcedure;

                SQLCommand.Parameters.Add("@ActionFlag", System.Data.SqlDbType.TinyInt);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                SQLCommand.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = entityID;
                SQLCommand.Parameters.Add("@NoteID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = noteId;
                SQLCommand.Parameters.Add("@Added_EmployeeID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = employeeId;
                SQLCommand.Parameters.Add("@NoteActionTypeID", System.Data.SqlDbType.Int);
                // The two history rows differ only in @NoteActionTypeID (3 here, 6 below) and in
                // @Content.
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 3;

                if (note.RecurrenceType.ToLower() != "none")
                {
                    SQLCommand.Parameters.Add("@Content", System.Data.SqlDbType.VarChar);
                    // Built the same way as @ReminderDesc above, so the history row and the
                    // assignment row carry identical reminder text.
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderStart.ToShortDateString() + " - " + getRecurrenceDescription(note);
                }
                else
                {
                    SQLCommand.Parameters.Add("@Content", System.Data.SqlDbType.VarChar);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderStart.ToShortDateString() + " - " + "None";
                }
                SQLCommand.Parameters.Add("@UpdatedDate", System.Data.SqlDbType.DateTime);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = System.DateTime.Now;
                callContext.Agency.DatabaseProxy.ExecuteNonQuery(SQLCommand);
            }

                // The note text is recorded as history for every note, as the last step before
                // returning.
                SQLCommand = new SqlCommand();
                SQLCommand.CommandText = "sNOTE_ModNoteHistory";
                SQLCommand.CommandType = CommandType.StoredProcedure;

                SQLCommand.Parameters.Add("@ActionFlag", System.Data.SqlDbType.TinyInt);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                SQLCommand.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = entityID;
                SQLCommand.Parameters.Add("@NoteID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = noteId;
                SQLCommand.Parameters.Add("@Added_EmployeeID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = employeeId;
                SQLCommand.Parameters.Add("@NoteActionTypeID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 6;
                SQLCommand.Parameters.Add("@Content", System.Data.SqlDbType.VarChar);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.Text;
                SQLCommand.Parameters.Add("@UpdatedDate", System.Data.SqlDbType.DateTime);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = System.DateTime.Now;
                callContext.Agency.DatabaseProxy.ExecuteNonQuery(SQLCommand);

            // The value read from @NoteIDNew after the header insert; later steps never change it.
            return noteId;
        }

        /// <summary>
        /// Works like InsertNote but creates one appointment, optional recurrence and assignment
        /// row for each employee in EmployeeIDs, while the header and history rows are written
        /// once. The caller's list is changed in place when it is empty or starts with 0, and a
        /// null list throws at the Count check. Duplicate IDs produce duplicate appointments and
        /// assignment rows.
        /// </summary>
        public int InsertNoteWIDs(int entityID, int profileID, int refID, int refIDType, Note note, System.Collections.Generic.List<int> EmployeeIDs)
        {
            SqlCommand SQLCommand;

            var callContext = new CallContext();

            int noteId = 0;
            int appID = 0;

            var employeeId = callContext.EmployeeId;

            // Set for parity with InsertNote; in this method the per-employee calls use empID
            // instead.
            note.Assigned = employeeId;

            // Holds the employee of the current loop pass and is what the appointment owner and
            // assignment row receive.
            int empID = 0;
            // Only the first element is checked: [0, 17] becomes [current employee], while [17, 0]
            // is kept as it is and the 0 gets its own rows.
            if (EmployeeIDs.Count == 0 || EmployeeIDs[0] == 0)
            {
                EmployeeIDs.Clear();
                EmployeeIDs.Add(employeeId);
            }

            // As in InsertNote, the type is chosen from the original refIDType before refID is
            // remapped.
            int noteTypeID = GetNoteTypes(refIDType);

            if (refIDType == (int)TFObjectTypes.Contact || refIDType == (int)TFObjectTypes.Individual || refIDType == (int)TFObjectTypes.Client || refIDType == (int)TFObjectTypes.Prospect || refIDType == (int)TFObjectTypes.Submission)
            {
                // Original refID was the individual person ID of the contact, was causing a foreign key constraint 
                // When inserting into Notes_RefType table. Setting refID the same as profileID since Notes_RefType requires a RefID to be valid Contact ID
                // and in these case the Contact ID is the same as Individual ID
                refID = profileID;
            }

            // Used the same way as in InsertNote for LastReminderDt, DeletedDt and an unset EndDt.
            DateTime agentBasis = new DateTime(1899, 12, 30);

            try
            {
                SQLCommand = new SqlCommand();

                SQLCommand.CommandText = "sNote_ModNotesHeader";

                SQLCommand.CommandType = CommandType.StoredProcedure;
                SQLCommand.Parameters.Add("@EntityID", SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = entityID;
                SQLCommand.Parameters.Add("@NoteID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = noteId;
                SQLCommand.Parameters.Add("@NoteTitleID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                SQLCommand.Parameters.Add("@OwnerID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = profileID;
                SQLCommand.Parameters.Add("@RefID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = refID;
                SQLCommand.Parameters.Add("@NoteTypeID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = noteTypeID;
                SQLCommand.Parameters.Add("@NoteSubType", System.Data.SqlDbType.VarChar);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = "";
                SQLCommand.Parameters.Add("@EmployeeID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = employeeId;
                SQLCommand.Parameters.Add("@UpdatedDate", System.Data.SqlDbType.DateTime);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = DateTime.Now;
                SQLCommand.Parameters.Add("@SubTitle", System.Data.SqlDbType.VarChar);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.Title;
                SQLCommand.Parameters.Add("@AllowClearOnDownload", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                SQLCommand.Parameters.Add("@NoteIDNew", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Direction = ParameterDirection.Output;

                callContext.Agency.DatabaseProxy.ExecuteNonQuery(SQLCommand);

                // As in InsertNote, a DBNull output would make this cast throw, and the catch
                // wraps it as a note creation error.
                noteId = (int)SQLCommand.Parameters["@NoteIDNew"].Value;
            }
            catch (Exception e)
            {
                throw new Exception("Error creating note. Reason: " + e.Message, e);
            }
            // Each pass writes that employee's reminder data, if any, and then their assignment
            // row; an exception in one pass stops the loop, leaving the passes already finished in
            // place.
            foreach (int EmpID in EmployeeIDs)
            {
                empID = EmpID;

                if (note.Reminder) {
                    try
                    {

                        SQLCommand = new SqlCommand();
                        SQLCommand.CommandText = "sCAL_AddAppointment";
                        SQLCommand.CommandType = CommandType.StoredProcedure;
                        SQLCommand.Parameters.Add("@OwnerEmployeeID", System.Data.SqlDbType.Int);
                        // The appointment belongs to the listed employee, while
                        // @CreatedBy_EmployeeID below is still the current employee.
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = empID;
                        SQLCommand.Parameters.Add("@StartDt", System.Data.SqlDbType.DateTime);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderStart.ToUniversalTime();
                        SQLCommand.Parameters.Add("@Duration", System.Data.SqlDbType.Int);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                        SQLCommand.Parameters.Add("@AllDayInd", System.Data.SqlDbType.Bit);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;

                        if (note.RecurrenceType.ToLower() == "none")
                        {
                            SQLCommand.Parameters.Add("@ReoccurringInd", System.Data.SqlDbType.Bit);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                        }
                        else
                        {
                            SQLCommand.Parameters.Add("@ReoccurringInd", System.Data.SqlDbType.Bit);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                        }

                        SQLCommand.Parameters.Add("@ReminderCde", System.Data.SqlDbType.SmallInt);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                        SQLCommand.Parameters.Add("@ReminderValue", System.Data.SqlDbType.Int);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                        SQLCommand.Parameters.Add("@LastReminderDt", System.Data.SqlDbType.DateTime);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = agentBasis.ToUniversalTime();
                        SQLCommand.Parameters.Add("@Title", System.Data.SqlDbType.VarChar);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = "Note Title";
                        SQLCommand.Parameters.Add("@Description", System.Data.SqlDbType.VarChar);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = System.DBNull.Value;
                        SQLCommand.Parameters.Add("@NotifiedOthersInd", System.Data.SqlDbType.Bit);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                        SQLCommand.Parameters.Add("@DisplayAsCde", System.Data.SqlDbType.Int);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                        SQLCommand.Parameters.Add("@PrivateInd", System.Data.SqlDbType.Bit);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                        SQLCommand.Parameters.Add("@GUIOptionCde", System.Data.SqlDbType.Int);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                        SQLCommand.Parameters.Add("@GUIFlags", System.Data.SqlDbType.Int);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                        SQLCommand.Parameters.Add("@CreatedBy_EmployeeID", System.Data.SqlDbType.Int);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = employeeId;
                        SQLCommand.Parameters.Add("@DeletedBy_EmployeeID", System.Data.SqlDbType.Int);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = DBNull.Value;
                        SQLCommand.Parameters.Add("@DeletedDt", System.Data.SqlDbType.DateTime);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = agentBasis.ToUniversalTime();
                        SQLCommand.Parameters.Add("@MeetingInd", System.Data.SqlDbType.TinyInt);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                        SQLCommand.Parameters.Add("@Location", System.Data.SqlDbType.VarChar);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = System.DBNull.Value;

                        using (IDataReader dataReader = callContext.Agency.DatabaseProxy.ExecuteReader(SQLCommand))
                        {
                            if (dataReader.Read())
                            {
                                // appID is overwritten on each pass, so each employee's assignment
                                // row and recurrence refer to that employee's own appointment.
                                appID = Convert.ToInt32(dataReader.GetDecimal(0));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Error creating appointment. Reason: " + ex.Message, ex);
                    }


                    // Each employee's appointment gets its own recurrence row, built with the same
                    // codes as InsertNote.
                    if (note.RecurrenceType.ToLower() != "none")
                    {
                        int dayFlags, iterationCde, intervalCde;
                        try
                        {
                            SQLCommand = new SqlCommand();
                            SQLCommand.CommandText = "sCAL_AddReccurence";
                            SQLCommand.CommandType = CommandType.StoredProcedure;
                            SQLCommand.Parameters.Add("@AppointmentID", System.Data.SqlDbType.Int);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = appID;
                            if (note.RecurrenceType.ToLower() == "daily")
                            {
                                SQLCommand.Parameters.Add("@PatternCde", System.Data.SqlDbType.TinyInt);
                                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                            }
                            else if (note.RecurrenceType.ToLower() == "weekly")
                            {
                                SQLCommand.Parameters.Add("@PatternCde", System.Data.SqlDbType.TinyInt);
                                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 2;
                            }
                            else if (note.RecurrenceType.ToLower() == "monthly")
                            {
                                SQLCommand.Parameters.Add("@PatternCde", System.Data.SqlDbType.TinyInt);
                                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 3;
                            }
                            else
                            {
                                SQLCommand.Parameters.Add("@PatternCde", System.Data.SqlDbType.TinyInt);
                                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 4;
                            }
                            if (note.RecurrenceType.ToLower() == "weekly")
                            {
                                dayFlags = getDayFlags(note);
                            }
                            else if (note.RecurrenceType.ToLower() == "daily" && note.RecurrenceDailyType.ToLower() == "weekday")
                            {
                                dayFlags = 62;
                            }
                            else
                            {
                                dayFlags = 0;
                            }

                            if (note.RecurrenceType.ToLower() == "monthly" || note.RecurrenceType.ToLower() == "yearly")
                            {
                                iterationCde = getIterationCde(note);
                            }
                            else
                            {
                                iterationCde = 0;
                            }

                            if (Convert.ToInt16(iterationCde) != 0)
                            {
                                intervalCde = getIntervalCde(note);
                            }
                            else
                            {
                                intervalCde = 0;
                            }
                            if (Convert.ToInt16(intervalCde) == 4)
                            {
                                dayFlags = getMonthlyYearlyDayFlags(note);
                            }

                            int dayNo, monthNo, every;

                            // Same branching as in InsertNote: all-zero codes mean a plain day
                            // number or a daily every-N-days pattern.
                            if (Convert.ToInt16(iterationCde) == 0 && Convert.ToInt16(intervalCde) == 0 && Convert.ToInt16(dayFlags) == 0 && (note.RecurrenceType.ToLower() == "monthly" || note.RecurrenceType.ToLower() == "yearly" || note.RecurrenceType.ToLower() == "daily"))
                            {
                                if (note.RecurrenceType.ToLower() == "monthly")
                                {
                                    dayNo = Convert.ToInt32(note.RecurrenceMonthlyInterval);
                                    monthNo = 0;
                                    every = Convert.ToInt32(note.RecurrenceMonthlyEvery);
                                }
                                else if (note.RecurrenceType.ToLower() == "yearly")
                                {
                                    dayNo = Convert.ToInt32(note.RecurrenceYearlyInterval);
                                    monthNo = Convert.ToInt32(note.RecurrenceYearlyMonth);
                                    every = 0;
                                }
                                else
                                {
                                    dayNo = 0;
                                    monthNo = 0;
                                    every = Convert.ToInt32(note.RecurrenceDailyEvery);
                                }
                            }
                            else
                            {
                                if (note.RecurrenceType.ToLower() == "weekly")
                                {
                                    dayNo = 0;
                                    monthNo = 0;
                                    every = Convert.ToInt32(note.RecurrenceWeeklyEvery);
                                }
                                else if (note.RecurrenceType.ToLower() == "yearly")
                                {
                                    dayNo = 0;
                                    monthNo = Convert.ToInt32(note.RecurrenceYearlyMonth);
                                    every = 0;
                                }
                                else
                                {
                                    dayNo = 0;
                                    monthNo = 0;
                                    if (note.RecurrenceType.ToLower() == "monthly")
                                    {
                                        every = Convert.ToInt32(note.RecurrenceMonthlyEvery);
                                    }
                                    else
                                    {
                                        every = 0;
                                    }
                                }
                            }

                            // The same TinyInt range holds here: every value must fit in 0 to 255.
                            SQLCommand.Parameters.Add("@DayFlags", System.Data.SqlDbType.TinyInt);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = dayFlags;
                            SQLCommand.Parameters.Add("@IterationCde", System.Data.SqlDbType.TinyInt);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = iterationCde;
                            SQLCommand.Parameters.Add("@IntervalCde", System.Data.SqlDbType.TinyInt);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = intervalCde;
                            SQLCommand.Parameters.Add("@DayNo", System.Data.SqlDbType.TinyInt);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = dayNo;
                            SQLCommand.Parameters.Add("@MonthNo", System.Data.SqlDbType.TinyInt);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = monthNo;
                            SQLCommand.Parameters.Add("@Every", System.Data.SqlDbType.TinyInt);
                            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = every;
                            // As in InsertNote, this recognises an unset end date whatever the
                            // culture. When it matches, the fixed agentBasis date is sent instead
                            // of a real end.
                            if (note.ReminderEnd.Date != DateTime.MinValue)
                            {
                                SQLCommand.Parameters.Add("@EndDt", System.Data.SqlDbType.DateTime);
                                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderEnd.ToUniversalTime();
                            }
                            else
                            {
                                SQLCommand.Parameters.Add("@EndDt", System.Data.SqlDbType.DateTime);
                                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = agentBasis.ToUniversalTime();
                            }

                            callContext.Agency.DatabaseProxy.ExecuteNonQuery(SQLCommand);
                        }
                        catch (Exception e)
                        {
                            throw new Exception("Error creating recurrence. Reason: " + e.Message, e);
                        }
                    }
                }
                    // Written for each employee whether or not there is a reminder; without one,
                    // appID remains 0 on every pass.
                    SQLCommand = new SqlCommand();
                    SQLCommand.CommandText = "sNOTE_ModNoteAssignedEmployees";
                    SQLCommand.CommandType = CommandType.StoredProcedure;
                    SQLCommand.Parameters.Add("@ActionFlag", System.Data.SqlDbType.TinyInt);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                    SQLCommand.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = entityID;
                    SQLCommand.Parameters.Add("@NoteID", System.Data.SqlDbType.Int);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = noteId;
                    SQLCommand.Parameters.Add("@EmployeeID", System.Data.SqlDbType.Int);
                    // Uses the loop's employee rather than note.Assigned, which is how each listed
                    // employee is linked to the note.
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = empID;
                    SQLCommand.Parameters.Add("@AppointmentID", System.Data.SqlDbType.Int);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = appID;

                    if (note.RecurrenceType.ToLower() != "none")
                    {
                        SQLCommand.Parameters.Add("@ReminderDesc", System.Data.SqlDbType.VarChar);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderStart.ToShortDateString() + " - " + getRecurrenceDescription(note);
                    }
                    else
                    {
                        SQLCommand.Parameters.Add("@ReminderDesc", System.Data.SqlDbType.VarChar);
                        SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderStart.ToShortDateString() + " - " + "None";
                    }

                    SQLCommand.Parameters.Add("@PriorityInd", System.Data.SqlDbType.TinyInt);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 0;
                    SQLCommand.Parameters.Add("@AssignTs", System.Data.SqlDbType.DateTime);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = System.DateTime.Now;
                    callContext.Agency.DatabaseProxy.ExecuteNonQuery(SQLCommand);
            }
            // Outside the loop, so the reminder history is recorded once per note however many
            // employees were listed.
            if (note.Reminder)
            {
                SQLCommand = new SqlCommand();
                SQLCommand.CommandText = "sNOTE_ModNoteHistory";
                SQLCommand.CommandType = CommandType.StoredProcedure;

                SQLCommand.Parameters.Add("@ActionFlag", System.Data.SqlDbType.TinyInt);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
                SQLCommand.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = entityID;
                SQLCommand.Parameters.Add("@NoteID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = noteId;
                SQLCommand.Parameters.Add("@Added_EmployeeID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = employeeId;
                SQLCommand.Parameters.Add("@NoteActionTypeID", System.Data.SqlDbType.Int);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 3;

                if (note.RecurrenceType.ToLower() != "none")
                {
                    SQLCommand.Parameters.Add("@Content", System.Data.SqlDbType.VarChar);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderStart.ToShortDateString() + " - " + getRecurrenceDescription(note);
                }
                else
                {
                    SQLCommand.Parameters.Add("@Content", System.Data.SqlDbType.VarChar);
                    SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.ReminderStart.ToShortDateString() + " - " + "None";
                }
                SQLCommand.Parameters.Add("@UpdatedDate", System.Data.SqlDbType.DateTime);
                SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = System.DateTime.Now;
                callContext.Agency.DatabaseProxy.ExecuteNonQuery(SQLCommand);
            }
            // The note-text history row is likewise written once, after all employees are handled.
            SQLCommand = new SqlCommand();
            SQLCommand.CommandText = "sNOTE_ModNoteHistory";
            SQLCommand.CommandType = CommandType.StoredProcedure;

            SQLCommand.Parameters.Add("@ActionFlag", System.Data.SqlDbType.TinyInt);
            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 1;
            SQLCommand.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = entityID;
            SQLCommand.Parameters.Add("@NoteID", System.Data.SqlDbType.Int);
            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = noteId;
            SQLCommand.Parameters.Add("@Added_EmployeeID", System.Data.SqlDbType.Int);
            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = employeeId;
            SQLCommand.Parameters.Add("@NoteActionTypeID", System.Data.SqlDbType.Int);
            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = 6;
            SQLCommand.Parameters.Add("@Content", System.Data.SqlDbType.VarChar);
            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = note.Text;
            SQLCommand.Parameters.Add("@UpdatedDate", System.Data.SqlDbType.DateTime);
            SQLCommand.Parameters[SQLCommand.Parameters.Count - 1].Value = System.DateTime.Now;
            callContext.Agency.DatabaseProxy.ExecuteNonQuery(SQLCommand);

            // One note ID is returned whatever the number of employees.
            return noteId;
        }



        /// <summary>
        /// Builds the weekly day mask by giving each ticked day its own bit, Sunday 1 up to
        /// Saturday 64; the bits are distinct, so adding them acts as a bitwise OR. Example:
        /// Monday, Wednesday and Friday give 2 + 8 + 32 = 42, and no ticked day gives 0.
        /// </summary>
        private int getDayFlags(Note note)
        {
            int dayFlags = 0;
            if (note.RecurrenceWeeklySunday) { dayFlags += 1; }
            if (note.RecurrenceWeeklyMonday) { dayFlags += 2; }
            if (note.RecurrenceWeeklyTuesday) { dayFlags += 4; }
            if (note.RecurrenceWeeklyWednesday) { dayFlags += 8; }
            if (note.RecurrenceWeeklyThursday) { dayFlags += 16; }
            if (note.RecurrenceWeeklyFriday) { dayFlags += 32; }
            if (note.RecurrenceWeeklySaturday) { dayFlags += 64; }
            return dayFlags;
        }

        /// <summary>
        /// Turns the monthly or yearly "days" choice into a code: "day" 1, "weekday" 2,
        /// "weekendday" 3, any single weekday name 4, anything else 0. Monthly reads
        /// RecurrenceMonthlyDays; every other type reads the yearly field. It is called only when
        /// getIterationCde found an ordinal, and a null field makes ToLower throw.
        /// </summary>
        private int getIntervalCde(Note note)
        {
            if (note.RecurrenceType.ToLower() == "monthly")
            {
                if (note.RecurrenceMonthlyDays.ToLower() == "day") { return 1; }
                else if (note.RecurrenceMonthlyDays.ToLower() == "weekday") { return 2; }
                else if (note.RecurrenceMonthlyDays.ToLower() == "weekendday") { return 3; }
                else if (note.RecurrenceMonthlyDays.ToLower() == "sunday" ||
                            note.RecurrenceMonthlyDays.ToLower() == "monday" ||
                            note.RecurrenceMonthlyDays.ToLower() == "tuesday" ||
                            note.RecurrenceMonthlyDays.ToLower() == "wednesday" ||
                            note.RecurrenceMonthlyDays.ToLower() == "thursday" ||
                            note.RecurrenceMonthlyDays.ToLower() == "friday" ||
                            note.RecurrenceMonthlyDays.ToLower() == "saturday")
                { return 4; }
                else { return 0; }
            }
            else
            {
                // Same mapping as the monthly branch, applied to RecurrenceYearlyDays.
                if (note.RecurrenceYearlyDays.ToLower() == "day") { return 1; }
                else if (note.RecurrenceYearlyDays.ToLower() == "weekday") { return 2; }
                else if (note.RecurrenceYearlyDays.ToLower() == "weekendday") { return 3; }
                else if (note.RecurrenceYearlyDays.ToLower() == "sunday" ||
                            note.RecurrenceYearlyDays.ToLower() == "monday" ||
                            note.RecurrenceYearlyDays.ToLower() == "tuesday" ||
                            note.RecurrenceYearlyDays.ToLower() == "wednesday" ||
                            note.RecurrenceYearlyDays.ToLower() == "thursday" ||
                            note.RecurrenceYearlyDays.ToLower() == "friday" ||
                            note.RecurrenceYearlyDays.ToLower() == "saturday")
                { return 4; }
                else { return 0; }
            }

        }

        /// <summary>
        /// Builds the readable reminder text stored in the assignment and history rows, using the
        /// note's raw field values. For example, weekly every 1 on Monday and Wednesday gives
        /// "Recurrence: Every 1 weeks on Mon, Wed, Ending &lt;date&gt;". Both insert methods call
        /// it only when RecurrenceType is not "none".
        /// </summary>
        private string getRecurrenceDescription(Note note)
        {
            string recurrenceDesc = "Recurrence: ";
            if (note.RecurrenceType.ToLower() == "daily")
            {
                if (note.RecurrenceDailyType.ToLower() == "weekday")
                {
                    recurrenceDesc += "Every Weekday";
                }
                else
                {
                    // The count is inserted as given, so a value of 1 reads "Every 1 days".
                    recurrenceDesc += "Every " + note.RecurrenceDailyEvery + " days";
                }
            }
            else if (note.RecurrenceType.ToLower() == "weekly")
            {
                // Tracks whether a day has already been written, so the later days get a leading
                // ", " and the first one does not.
                bool valueFound = false;
                // If no weekday is ticked, nothing follows, and the text ends in "on " before the
                // ending date.
                recurrenceDesc += "Every " + note.RecurrenceWeeklyEvery + " weeks on ";
                if (note.RecurrenceWeeklySunday) { recurrenceDesc += "Sun"; valueFound = true; }
                if (note.RecurrenceWeeklyMonday)
                {
                    if (valueFound) { recurrenceDesc += ", Mon"; }
                    else { recurrenceDesc += "Mon"; }
                    valueFound = true;
                }
                if (note.RecurrenceWeeklyTuesday)
                {
                    if (valueFound) { recurrenceDesc += ", Tue"; }
                    else { recurrenceDesc += "Tue"; }
                    valueFound = true;
                }
                if (note.RecurrenceWeeklyWednesday)
                {
                    if (valueFound) { recurrenceDesc += ", Wed"; }
                    else { recurrenceDesc += "Wed"; }
                    valueFound = true;
                }
                if (note.RecurrenceWeeklyThursday)
                {
                    if (valueFound) { recurrenceDesc += ", Thu"; }
                    else { recurrenceDesc += "Thu"; }
                    valueFound = true;
                }
                if (note.RecurrenceWeeklyFriday)
                {
                    if (valueFound) { recurrenceDesc += ", Fri"; }
                    else { recurrenceDesc += "Fri"; }
                    valueFound = true;
                }
                // Saturday is the last day checked, so the flag is not updated after it.
                if (note.RecurrenceWeeklySaturday)
                {
                    if (valueFound) { recurrenceDesc += ", Sat"; }
                    else { recurrenceDesc += "Sat"; }
                }
            }
            else if (note.RecurrenceType.ToLower() == "monthly")
            {
                // Field values are inserted as they arrive, so days "tuesday" and interval
                // "second" read "On the tuesday second of every 1 months".
                recurrenceDesc += "On the " + note.RecurrenceMonthlyDays + " " + note.RecurrenceMonthlyInterval + " of every " + note.RecurrenceMonthlyEvery + " months";
            }
            else if (note.RecurrenceType.ToLower() == "yearly")
            {
                // The yearly text has no repeat count, matching the yearly recurrence row, which
                // always sends every as 0.
                recurrenceDesc += "On the " + note.RecurrenceYearlyDays + " " + note.RecurrenceYearlyInterval + " of " + note.RecurrenceYearlyMonth;
            }
            else
            {
                // Reached only for unrecognised types; the whole prefix is replaced, yet the
                // ending is still appended, giving "None, Ending <date>".
                recurrenceDesc = "None";
            }
            // The end date is formatted as a short date in the server's culture; an unset
            // ReminderEnd appears as the date of DateTime.MinValue.
            recurrenceDesc += ", Ending " + note.ReminderEnd.Date.ToShortDateString();
            return recurrenceDesc;
        }

        /// <summary>
        /// Returns the single day bit for a named weekday, with the same values as getDayFlags. It
        /// is called only when getIntervalCde returned 4, which happens only for the seven names
        /// matched here, so in that use the result is always one of the seven bits.
        /// </summary>
        private int getMonthlyYearlyDayFlags(Note note)
        {
            if (note.RecurrenceType.ToLower() == "monthly")
            {
                if (note.RecurrenceMonthlyDays.ToLower() == "sunday") { return 1; }
                else if (note.RecurrenceMonthlyDays.ToLower() == "monday") { return 2; }
                else if (note.RecurrenceMonthlyDays.ToLower() == "tuesday") { return 4; }
                else if (note.RecurrenceMonthlyDays.ToLower() == "wednesday") { return 8; }
                else if (note.RecurrenceMonthlyDays.ToLower() == "thursday") { return 16; }
                else if (note.RecurrenceMonthlyDays.ToLower() == "friday") { return 32; }
                else if (note.RecurrenceMonthlyDays.ToLower() == "saturday") { return 64; }
                else { return 0; }
            }
            else
            {
                if (note.RecurrenceYearlyDays.ToLower() == "sunday") { return 1; }
                else if (note.RecurrenceYearlyDays.ToLower() == "monday") { return 2; }
                else if (note.RecurrenceYearlyDays.ToLower() == "tuesday") { return 4; }
                else if (note.RecurrenceYearlyDays.ToLower() == "wednesday") { return 8; }
                else if (note.RecurrenceYearlyDays.ToLower() == "thursday") { return 16; }
                else if (note.RecurrenceYearlyDays.ToLower() == "friday") { return 32; }
                else if (note.RecurrenceYearlyDays.ToLower() == "saturday") { return 64; }
                else { return 0; }
            }
        }

        /// <summary>
        /// Maps ordinal words to codes: "first" to "fourth" give 1 to 4 and "last" gives 5. Any
        /// other text, including a day number such as "15", gives 0, which sends the insert methods
        /// down the plain day-number path. Monthly reads RecurrenceMonthlyInterval; every other
        /// type reads the yearly field.
        /// </summary>
        private int getIterationCde(Note note)
        {
            if (note.RecurrenceType.ToLower() == "monthly")
            {
                if (note.RecurrenceMonthlyInterval.ToLower() == "first") { return 1; }
                else if (note.RecurrenceMonthlyInterval.ToLower() == "second") { return 2; }
                else if (note.RecurrenceMonthlyInterval.ToLower() == "third") { return 3; }
                else if (note.RecurrenceMonthlyInterval.ToLower() == "fourth") { return 4; }
                else if (note.RecurrenceMonthlyInterval.ToLower() == "last") { return 5; }
                else { return 0; }
            }
            else
            {
                if (note.RecurrenceYearlyInterval.ToLower() == "first") { return 1; }
                else if (note.RecurrenceYearlyInterval.ToLower() == "second") { return 2; }
                else if (note.RecurrenceYearlyInterval.ToLower() == "third") { return 3; }
                else if (note.RecurrenceYearlyInterval.ToLower() == "fourth") { return 4; }
                else if (note.RecurrenceYearlyInterval.ToLower() == "last") { return 5; }
                else { return 0; }
            }
        }

        /// <summary>
        /// Returns the reminder list that the stored procedure produces for the current employee
        /// within the given entity, up to ToDate. The employee comes from the CallContext, not from
        /// a parameter, so a caller can only read their own reminders. Each row becomes one item in
        /// procedure order, with nothing filtered or sorted here.
        /// </summary>
        public EmployeeReminderList GetEmployeeReminders(int EntityID, DateTime ToDate)
        {
            CallContext cc = null;
            SqlCommand cmd = null;
            SqlParameter param = null;
            EmployeeReminderList rlist;

            int iIdType = 0;
            int iID = 0;
            int iStartDt = 0;
            int iType = 0;
            int iTitle = 0;
            int iLastUpdated = 0;
            int iClientName = 0;
            int iPriorityInd = 0;
            int iEntityId = 0;
            int iIdTypeOrder = 0;

            cc = new CallContext();
            cmd = new SqlCommand();
            rlist = new EmployeeReminderList();

            cmd.CommandText = "sNOTE_GetEmpReminderList";
            cmd.CommandType = CommandType.StoredProcedure;
            param = cmd.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
            param.Value = EntityID;
            param = cmd.Parameters.Add("@EmpID", System.Data.SqlDbType.Int);
            param.Value = cc.EmployeeId;
            param = cmd.Parameters.Add("@ToDate", System.Data.SqlDbType.DateTime);
            // ToDate is passed as received, without the UTC conversion the insert methods apply to
            // reminder dates.
            param.Value = ToDate;

            using (IDataReader dataReader = cc.Agency.DatabaseProxy.ExecuteReader(cmd))
            {
                // Ordinals are resolved once, before the first row; if the result lacks any of
                // these columns, GetOrdinal throws before anything is read.
                iIdType = dataReader.GetOrdinal("IdType");
                iID = dataReader.GetOrdinal("ID");
                iStartDt = dataReader.GetOrdinal("StartDt");
                iType = dataReader.GetOrdinal("Type");
                iTitle = dataReader.GetOrdinal("Title");
                iLastUpdated = dataReader.GetOrdinal("LastUpdated");
                iClientName = dataReader.GetOrdinal("ClientName");
                iPriorityInd = dataReader.GetOrdinal("PriorityInd");
                iEntityId = dataReader.GetOrdinal("EntityId");
                iIdTypeOrder = dataReader.GetOrdinal("IdTypeOrder");

                while (dataReader.Read())
                {
                    EmployeeReminderListItem item = null;
                    item = new EmployeeReminderListItem();
                    // The plain typed getters are used, so unlike in GetNoteTypes and SimpleSearch
                    // no default is substituted for a NULL column, and PriorityInd must be a
                    // one-byte integer column for GetByte to succeed.
                    item.IdType = dataReader.GetString(iIdType);
                    item.NoteId = dataReader.GetInt32(iID);
                    item.StartDt = dataReader.GetDateTime(iStartDt);
                    item.Type = dataReader.GetString(iType);
                    item.Title = dataReader.GetString(iTitle);
                    item.LastUpdated = dataReader.GetDateTime(iLastUpdated);
                    item.ClientName = dataReader.GetString(iClientName);
                    item.PriorityInd = dataReader.GetByte(iPriorityInd);
                    item.EntityId = dataReader.GetInt32(iEntityId);
                    item.IdTypeOrder = dataReader.GetString(iIdTypeOrder);
                    // Items are added in the order the procedure returns them.
                    rlist.Add(item);
                }
            }
            return rlist;
        }


        /// <summary>
        /// Searches notes in the given entity whose link text, owner name or title contains
        /// searchKey, skipping rows with NoteTypeID 5, and returns at most 100 results. The key is
        /// sent as a parameter and joined to '%' inside the SQL, so characters such as % or _ in
        /// the key still act as LIKE wildcards. A null searchKey throws at its Length before any
        /// query runs.
        /// </summary>
        public NoteSearchResultList SimpleSearch(int entityID, string searchKey)
        {
            CallContext callContext;
            int totals = 0;
            callContext = new CallContext();

            NoteSearchResultList sRslt = new NoteSearchResultList();
            NoteSearchResult oneRslt;

            // With no CommandType set, this runs as plain text; TOP 100 without ORDER BY lets the
            // server choose which 100 matching rows come back.
            SqlCommand cmd = new SqlCommand("SELECT TOP 100 NoteID, NoteIDType, NoteTitle, NoteType, NoteLink, NoteOwner, AddedTS, UpdatedTS, Updatedby FROM dbo.vSEARCH_RefTypeNote WHERE EntityID = @EntityID AND (NOT NoteTypeID = 5) AND (NoteLink LIKE '%' + @SearchKey + '%' OR NoteOwner LIKE '%' + @SearchKey + '%' OR NoteTitle LIKE '%' + @SearchKey + '%')");

            SqlParameter param;
            param = cmd.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
            param.Value = entityID;

            // The parameter size is set to the key's own length, so the full key is sent
            // unchanged.
            param = cmd.Parameters.Add("@SearchKey", System.Data.SqlDbType.VarChar, searchKey.Length);
            param.Value = searchKey;

            using (IDataReader dataReader = callContext.Agency.DatabaseProxy.ExecuteReader(cmd))
            {
                int iNoteID = dataReader.GetOrdinal("NoteID");
                // The view's NoteIDType column fills NoteType, while its NoteType column fills
                // NoteLinkType, so the property names differ from the column names.
                int iNoteType = dataReader.GetOrdinal("NoteIDType");
                int iNoteTitle = dataReader.GetOrdinal("NoteTitle");
                int iNoteLinkType = dataReader.GetOrdinal("NoteType");
                int iNoteLink = dataReader.GetOrdinal("NoteLink");
                int iNoteOwnerName = dataReader.GetOrdinal("NoteOwner");
                int iAddDt = dataReader.GetOrdinal("AddedTS");
                int iLastUpdateDt = dataReader.GetOrdinal("UpdatedTS");
                int iLastUpdateEmployeeName = dataReader.GetOrdinal("Updatedby");

                while (dataReader.Read())
                {
                    oneRslt = new NoteSearchResult();
                    // These getters are called without an explicit default value, unlike the calls
                    // in GetNoteTypes.
                    oneRslt.NoteID = dataReader.GetDefaultableInt32(iNoteID);
                    oneRslt.NoteType = dataReader.GetDefaultableString(iNoteType);
                    oneRslt.NoteTitle = dataReader.GetDefaultableString(iNoteTitle);
                    oneRslt.NoteLinkType = dataReader.GetDefaultableString(iNoteLinkType);
                    oneRslt.NoteLink = dataReader.GetDefaultableString(iNoteLink);
                    oneRslt.NoteOwnerName = dataReader.GetDefaultableString(iNoteOwnerName);
                    oneRslt.AddDt = dataReader.GetDefaultableDateTime(iAddDt);
                    oneRslt.LastUpdateDt = dataReader.GetDefaultableDateTime(iLastUpdateDt);
                    oneRslt.LastUpdateEmployeeName = dataReader.GetDefaultableString(iLastUpdateEmployeeName);
                    sRslt.Add(oneRslt);
                    // Counts the rows added so the loop can stop at 100, the same cap that TOP 100
                    // applies on the server.
                    totals++;
                    if (totals >= 100)
                        break;
                }
            }
            return sRslt;
        }
    }
}
