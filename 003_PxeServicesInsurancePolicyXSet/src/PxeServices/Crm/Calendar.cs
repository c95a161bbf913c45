/*
 * Gets one employee's appointments by running two stored procedures against the agency database
 * and collecting both result sets into a single AppointmentList. The first query returns standard
 * appointments in the given date range, and the second returns recurring ones. IncludeDeleted
 * chooses which procedures run and also tells the row builder to read a DeletedInd column.
 * BuildAppointmentsFromReader looks up column ordinals once, then turns each row into an
 * Appointment. It attaches a Recurrence only for the second result set and drops series that have
 * already ended. The owner id and database come from a CallContext, which reads its values from
 * the current WCF operation context.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace PxeServices.Crm
{
	/// <summary>
	/// This class exposes calendar services of the DMS framework.
	/// </summary>
    [ServiceBehavior(Namespace = "http://dms-services.example")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	public class Calendar : ICalendar
	{
        /// <summary>
        /// Returns the current employee's appointments within the given date range, including the recurring ones.
        /// </summary>
        /// <returns>A list of the current employee's appointments.</returns>
		public AppointmentList GetEmployeeAppointments(System.DateTime StartDt, System.DateTime EndDt, bool IncludeDeleted)
		{
			//Variables
			CallContext _callContext = null;
            System.Data.SqlClient.SqlCommand _command = null;
            System.Data.SqlClient.SqlParameter _parameter = null;

            // CallContext fills its properties only when OperationContext.Current is set; outside
            // a service call they stay null, and the later Agency and EmployeeId reads would
            // throw.
            _callContext = new CallContext();

			// One list gets both result sets: standard appointments first, then recurring ones,
			// each in the order the reader returns them.
			AppointmentList _appointmentsColl = new AppointmentList();
            _command = new System.Data.SqlClient.SqlCommand();

            // Retreive the standard appointments
            if (IncludeDeleted)
            {
                // The procedure choice and the IncludeDeleted value passed to the builder must
                // match, since the builder asks for a DeletedInd column only when the flag is true
                // and GetOrdinal fails if that column is missing.
                _command.CommandText = "sCAL_FetchAppointmentsWithDeletes";
            }
            else
            {
                _command.CommandText = "sCAL_FetchAppointments";
            }

			_command.CommandType = System.Data.CommandType.StoredProcedure;

			//Start Date
			_parameter = _command.Parameters.Add("@StartDt", System.Data.SqlDbType.DateTime);
			_parameter.Value = StartDt;

			//End Date
			_parameter = _command.Parameters.Add("@EndDt", System.Data.SqlDbType.DateTime);
			_parameter.Value = EndDt;

			//Owner Employee ID
			_parameter = _command.Parameters.Add("@OwnerEmployeeID", System.Data.SqlDbType.Int);
			// The first read of EmployeeId looks up the employee by logon name through Employee
			// joined to Profile and caches it in the CallContext, so the second query reuses it;
			// if the lookup finds no row the cached value stays 0 and the query runs again.
			_parameter.Value = _callContext.EmployeeId;

			// The using block disposes this reader before the second command is built and
			// executed.
			using(System.Data.IDataReader _reader = _callContext.Agency.DatabaseProxy.ExecuteReader(_command))
			{
				BuildAppointmentsFromReader(_appointmentsColl, _reader, false, IncludeDeleted);
			}

			//------------------------
			// Retreive the reocurring appointments
            _command = new System.Data.SqlClient.SqlCommand();

            if (IncludeDeleted)
            {
                // Same deleted-row pairing as above, here for the recurring procedures.
                _command.CommandText = "sCAL_FetchReccuringWithDeletes";
            }
            else
            {
                _command.CommandText = "sCAL_FetchReccuring";
            }
			_command.CommandType = System.Data.CommandType.StoredProcedure;

			//Owner Employee ID
			_parameter = _command.Parameters.Add("@OwnerEmployeeID", System.Data.SqlDbType.Int);
			_parameter.Value = _callContext.EmployeeId;

			//Cutoff Date
			_parameter = _command.Parameters.Add("@CutoffDate", System.Data.SqlDbType.DateTime);
			// A SQL NULL is sent as the cutoff, and no start or end date is passed, so recurring
			// series are filtered by their end date in the builder instead.
			_parameter.Value = DBNull.Value;

			using(System.Data.IDataReader _reader = _callContext.Agency.DatabaseProxy.ExecuteReader(_command))
			{
				// Passing true makes the builder read the recurrence columns and attach a
				// Recurrence object to each row from this reader.
				BuildAppointmentsFromReader(_appointmentsColl, _reader, true, IncludeDeleted);
			}


			//Return back the collection
			return _appointmentsColl;
		}
		/// <summary>
		/// Reads from the passed datareader and fills the passed in collection.
		/// </summary>
        /// <param name="clsResults">The collection object that will hold the appointments.</param>
        /// <param name="clsReader">The reader containing the appointments.</param>
        /// <param name="bHasRecurrenceFields">Whether the reader holds the recurrence fields.</param>
        /// <param name="IncludeDeletes">Whether the reader holds the deleted indicator.</param>
		private void BuildAppointmentsFromReader(AppointmentList clsResults, System.Data.IDataReader clsReader, bool bHasRecurrenceFields, bool IncludeDeletes)
		{
			//Ordinals
			int iAppointmentIdOrd = 0;
			int iOwnerEmployeeIdOrd = 0;
			int iStartDtOrd = 0;
			int iDurationOrd = 0;
			int iAllDayIndOrd = 0;
			int iOccurringIndOrd = 0;
			int iReminderCdeOrd = 0;
			int iReminderValueOrd = 0;
			int iLastReminderedDtOrd = 0;
			int iTitleOrd = 0;
			int iDescriptionOrd = 0;
			int iNotifiedOthersIndOrd = 0;
			int iDisplayAsCdeOrd = 0;
			int iPrivateIndOrd = 0;
			int iGUIOptionCdeOrd = 0;
			int iGUIFlagsOrd = 0;
			int iCreatedByOrd = 0;
			int iDeletedByOrd = 0;
			int iDeletedDtOrd = 0;
			int iMeetingIndOrd = 0;
			int iLocationOrd = 0;

			//Find out the ordinals
			iAppointmentIdOrd = clsReader.GetOrdinal("AppointmentID");
			iOwnerEmployeeIdOrd = clsReader.GetOrdinal("OwnerEmployeeID");
			iStartDtOrd = clsReader.GetOrdinal("StartDt");
			iDurationOrd = clsReader.GetOrdinal("Duration");
			iAllDayIndOrd = clsReader.GetOrdinal("AllDayInd");
			iOccurringIndOrd = clsReader.GetOrdinal("ReoccurringInd");
			iReminderCdeOrd = clsReader.GetOrdinal("ReminderCde");
			iReminderValueOrd = clsReader.GetOrdinal("ReminderValue");
			iLastReminderedDtOrd = clsReader.GetOrdinal("LastRemindedDt");
			iTitleOrd = clsReader.GetOrdinal("Title");
			iDescriptionOrd = clsReader.GetOrdinal("Description");
			iNotifiedOthersIndOrd = clsReader.GetOrdinal("NotifiedOthersInd");
			iDisplayAsCdeOrd = clsReader.GetOrdinal("DisplayAsCde");
			iPrivateIndOrd = clsReader.GetOrdinal("PrivateInd");
			iGUIOptionCdeOrd = clsReader.GetOrdinal("GUIOptionCde");
			iGUIFlagsOrd = clsReader.GetOrdinal("GUIFlags");
			iCreatedByOrd = clsReader.GetOrdinal("CreatedBy");
			iDeletedByOrd = clsReader.GetOrdinal("DeletedBy");
			iDeletedDtOrd = clsReader.GetOrdinal("DeletedDt");
			iMeetingIndOrd = clsReader.GetOrdinal("MeetingInd");
			iLocationOrd = clsReader.GetOrdinal("Location");
            // -1 marks DeletedInd as absent; it is read in the loop only under the same
            // IncludeDeletes condition that set it here.
            int iDeletedIndOrd = -1;
            if (IncludeDeletes) iDeletedIndOrd = clsReader.GetOrdinal("DeletedInd");

			//Recurrence fields
			int iRecurrenceIdOrd = -1;
			int iPatternCdeOrd = -1;
			int iDayFlagsOrd = -1;
			int iIterationCdeOrd = -1;
			int iIntervalCdeOrd = -1;
			int iDayNoOrd = -1;
			int iMonthNoOrd = -1;
			int iEveryOrd = -1;
			int iRecurEndDtOrd = -1;

			// Recurrence ordinals keep their -1 placeholders for the standard result set and are
			// used only when this flag is true.
			if(bHasRecurrenceFields)
			{
				iRecurrenceIdOrd = clsReader.GetOrdinal("RecurrenceID");
				iPatternCdeOrd = clsReader.GetOrdinal("PatternCde");
				iDayFlagsOrd = clsReader.GetOrdinal("DayFlags");
				iIterationCdeOrd = clsReader.GetOrdinal("IterationCde");
				iIntervalCdeOrd = clsReader.GetOrdinal("IntervalCde");
				iDayNoOrd = clsReader.GetOrdinal("DayNo");
				iMonthNoOrd = clsReader.GetOrdinal("MonthNo");
				iEveryOrd = clsReader.GetOrdinal("Every");
				iRecurEndDtOrd = clsReader.GetOrdinal("EndDt");
			}

			//Read the data
			while(clsReader.Read())
			{
				//Create the appointment object
				Appointment appointment = null;
				appointment = new Appointment();

				//Assign the values
				appointment.AppointmentId = clsReader.GetInt32(iAppointmentIdOrd);
				// The typed getters do not convert, so OwnerEmployeeId, ReminderCde and CreatedBy
				// must come back as 16-bit values while the other integer columns must be 32-bit.
				appointment.OwnerEmployeeId = clsReader.GetInt16(iOwnerEmployeeIdOrd);
				appointment.StartDt = clsReader.GetDateTime(iStartDtOrd);
				appointment.Duration = clsReader.GetInt32(iDurationOrd);
				appointment.AllDayInd = clsReader.GetBoolean(iAllDayIndOrd);
				appointment.ReocurringInd = clsReader.GetBoolean(iOccurringIndOrd);
				appointment.ReminderCde = clsReader.GetInt16(iReminderCdeOrd);
				appointment.ReminderValue = clsReader.GetInt32(iReminderValueOrd);
				// GetDateTime throws on a database null, so the procedures must always return a
				// value for this column.
				appointment.LastRemindedDt = clsReader.GetDateTime(iLastReminderedDtOrd);
				// Title has no null check, unlike Description and Location, so every row must
				// carry a title.
				appointment.Title = clsReader.GetString(iTitleOrd);
				if (!clsReader.IsDBNull(iDescriptionOrd))
				{
					appointment.Description = clsReader.GetString(iDescriptionOrd);
				}
				appointment.NotifiedOthersInd = clsReader.GetBoolean(iNotifiedOthersIndOrd);
				appointment.DisplayAsCde = clsReader.GetInt32(iDisplayAsCdeOrd);
				appointment.PrivateInd = clsReader.GetBoolean(iPrivateIndOrd);
				appointment.GUIOptionCde = clsReader.GetInt32(iGUIOptionCdeOrd);
				appointment.GUIFlags = clsReader.GetInt32(iGUIFlagsOrd);
				appointment.CreatedByEmployeeId = clsReader.GetInt16(iCreatedByOrd);
				if (!clsReader.IsDBNull(iDeletedByOrd))
				{
					appointment.DeletedByEmployeeId = clsReader.GetInt32(iDeletedByOrd);
				}
				// Like DeletedBy this is only read when present, since rows that were never
				// deleted hold a null here.
				if (!clsReader.IsDBNull(iDeletedDtOrd))
				{
					appointment.DeletedDt = clsReader.GetDateTime(iDeletedDtOrd);
				}
				// The boolean column is stored on the appointment as a byte, 1 for true and 0 for
				// false.
				appointment.MeetingInd = clsReader.GetBoolean(iMeetingIndOrd) ? (byte)1 : (byte)0;
				if (!clsReader.IsDBNull(iLocationOrd))
				{
					appointment.Location = clsReader.GetString(iLocationOrd);
				}

				//Recurrence
				if(bHasRecurrenceFields)
				{
					appointment.Recurrence = new Recurrence();
					appointment.Recurrence.RecurrenceId = clsReader.GetInt32(iRecurrenceIdOrd);
					appointment.Recurrence.PatternCde = clsReader.GetByte(iPatternCdeOrd);
					appointment.Recurrence.DayFlags = clsReader.GetByte(iDayFlagsOrd);
					appointment.Recurrence.IterationCde = clsReader.GetByte(iIterationCdeOrd);
					appointment.Recurrence.IntervalCde = clsReader.GetByte(iIntervalCdeOrd);
					appointment.Recurrence.DayNo = clsReader.GetByte(iDayNoOrd);
					appointment.Recurrence.MonthNo = clsReader.GetByte(iMonthNoOrd);
					appointment.Recurrence.Every = clsReader.GetByte(iEveryOrd);
					// Like LastRemindedDt, the series end date is read without a null check.
					appointment.Recurrence.EndDt = clsReader.GetDateTime(iRecurEndDtOrd);
					
					//Check for always as the end date
					if(appointment.Recurrence.EndDt == new DateTime(1899, 12, 30))
					{
						// The sentinel means the series has no end, and DateTime.MaxValue keeps
						// such a series from being dropped by the expiry check below.
						appointment.Recurrence.EndDt = DateTime.MaxValue;
					}

					//Skip the completed recurring appointments
					if(appointment.Recurrence.EndDt < DateTime.Now)
					{
						// The check uses the server's local time, so a series that ended yesterday
						// is never added, even in deleted-inclusive mode; standard appointments
						// skip this check and are always added.
						continue;
					}
                }

                if (IncludeDeletes)
                {
                    // The deleted flag comes from the data only in deleted-inclusive mode; in the
                    // other mode every appointment is marked not deleted.
                    appointment.Deleted = clsReader.GetBoolean(iDeletedIndOrd);
                }
                else
			    {
				    appointment.Deleted = false;
			    }
				//Add it to the list
				clsResults.Add(appointment);
			}
		}
	}
}
