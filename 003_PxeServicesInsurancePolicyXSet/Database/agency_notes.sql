-- An agency's notes and calendar: a note's header, its history (text and reminder), the employees it is assigned to,
-- and their appointments, some recurring.

-- The kinds of record a note belongs to (Notes.GetNoteTypes picks one by its description; 9 is the client type).
-- The note search leaves out type 5.
CREATE TABLE NoteType (NoteTypeID int PRIMARY KEY, Description varchar);
INSERT INTO NoteType (NoteTypeID, Description) VALUES
  (1, 'Claim'), (2, 'Policy'), (3, 'Contact'), (4, 'Individual'), (9, 'Client'), (16, 'Prospect'), (17, 'Submission');

-- A note: the profile that owns it (OwnerID), the record it is about (RefID, of its NoteTypeID) and its title.
CREATE TABLE NotesHeader (NoteID serial PRIMARY KEY, EntityID int, NoteTitleID int, OwnerID int, RefID int, NoteTypeID int,
  NoteSubType varchar, SubTitle varchar, AllowClearOnDownload smallint DEFAULT 0, AddedBy int, AddedTs timestamp,
  UpdatedBy int, UpdatedTs timestamp);
-- What was done to a note (NoteActionTypeID 3: a reminder set, 6: the text written) and its content.
CREATE TABLE NoteHistory (NoteHistoryID serial PRIMARY KEY, EntityID int, NoteID int, Added_EmployeeID int, NoteActionTypeID int,
  Content varchar, UpdatedDate timestamp);
-- The employees a note is assigned to, each with the appointment of their reminder (0: none).
CREATE TABLE NoteAssignedEmployees (NoteAssignedEmployeeID serial PRIMARY KEY, EntityID int, NoteID int, EmployeeID int,
  AppointmentID int, ReminderDesc varchar, PriorityInd smallint DEFAULT 0, AssignTs timestamp);

-- An employee's appointment; deleted when DeletedBy is set. 1899-12-30 stands for "no date".
CREATE TABLE Appointment (AppointmentID serial PRIMARY KEY, OwnerEmployeeID int, StartDt timestamp, Duration int,
  AllDayInd smallint, ReoccurringInd smallint, ReminderCde smallint, ReminderValue int, LastRemindedDt timestamp, Title varchar,
  Description varchar, NotifiedOthersInd smallint, DisplayAsCde int, PrivateInd smallint, GUIOptionCde int, GUIFlags int,
  CreatedBy int, DeletedBy int, DeletedDt timestamp, MeetingInd smallint, Location varchar);
-- How a recurring appointment repeats (see PxeServices.Crm.Recurrence); EndDt 1899-12-30: never ends.
CREATE TABLE Recurrence (RecurrenceID serial PRIMARY KEY, AppointmentID int, PatternCde smallint, DayFlags smallint,
  IterationCde smallint, IntervalCde smallint, DayNo smallint, MonthNo smallint, Every smallint, EndDt timestamp);

CREATE FUNCTION sSYS_LookupTables_NoteType() RETURNS TABLE (NoteTypeID int, Description varchar) LANGUAGE sql AS $$
  SELECT NoteTypeID, Description FROM NoteType ORDER BY NoteTypeID $$;

-- Adds a note's header (the service sends NoteID 0) and gives its id.
CREATE FUNCTION sNote_ModNotesHeader(EntityID int, NoteID int, NoteTitleID int, OwnerID int, RefID int, NoteTypeID int,
  NoteSubType varchar, EmployeeID int, UpdatedDate timestamp, SubTitle varchar, AllowClearOnDownload int, INOUT NoteIDNew int)
LANGUAGE sql AS $$
  INSERT INTO NotesHeader (EntityID, NoteTitleID, OwnerID, RefID, NoteTypeID, NoteSubType, SubTitle, AllowClearOnDownload,
    AddedBy, AddedTs, UpdatedBy, UpdatedTs)
  VALUES (EntityID, NoteTitleID, OwnerID, RefID, NoteTypeID, NoteSubType, SubTitle, AllowClearOnDownload,
    EmployeeID, UpdatedDate, EmployeeID, UpdatedDate)
  RETURNING NoteID $$;

-- Adds an appointment and gives its id as a decimal, as SCOPE_IDENTITY() does.
CREATE FUNCTION sCAL_AddAppointment(OwnerEmployeeID int, StartDt timestamp, Duration int, AllDayInd int, ReoccurringInd int,
  ReminderCde int, ReminderValue int, LastReminderDt timestamp, Title varchar, Description varchar, NotifiedOthersInd int,
  DisplayAsCde int, PrivateInd int, GUIOptionCde int, GUIFlags int, CreatedBy_EmployeeID int, DeletedBy_EmployeeID int,
  DeletedDt timestamp, MeetingInd int, Location varchar) RETURNS TABLE (AppointmentID numeric) LANGUAGE sql AS $$
  INSERT INTO Appointment (OwnerEmployeeID, StartDt, Duration, AllDayInd, ReoccurringInd, ReminderCde, ReminderValue,
    LastRemindedDt, Title, Description, NotifiedOthersInd, DisplayAsCde, PrivateInd, GUIOptionCde, GUIFlags, CreatedBy,
    DeletedBy, DeletedDt, MeetingInd, Location)
  VALUES (OwnerEmployeeID, StartDt, Duration, AllDayInd, ReoccurringInd, ReminderCde, ReminderValue, LastReminderDt, Title,
    Description, NotifiedOthersInd, DisplayAsCde, PrivateInd, GUIOptionCde, GUIFlags, CreatedBy_EmployeeID,
    DeletedBy_EmployeeID, DeletedDt, MeetingInd, Location)
  RETURNING Appointment.AppointmentID::numeric $$;

CREATE FUNCTION sCAL_AddReccurence(AppointmentID int, PatternCde int, DayFlags int, IterationCde int, IntervalCde int, DayNo int,
  MonthNo int, Every int, EndDt timestamp) RETURNS void LANGUAGE sql AS $$
  INSERT INTO Recurrence (AppointmentID, PatternCde, DayFlags, IterationCde, IntervalCde, DayNo, MonthNo, Every, EndDt)
  VALUES (AppointmentID, PatternCde, DayFlags, IterationCde, IntervalCde, DayNo, MonthNo, Every, EndDt) $$;

-- Assigns a note to an employee (the service sends ActionFlag 1: add).
CREATE FUNCTION sNOTE_ModNoteAssignedEmployees(ActionFlag int, EntityID int, NoteID int, EmployeeID int, AppointmentID int,
  ReminderDesc varchar, PriorityInd int, AssignTs timestamp) RETURNS void LANGUAGE sql AS $$
  INSERT INTO NoteAssignedEmployees (EntityID, NoteID, EmployeeID, AppointmentID, ReminderDesc, PriorityInd, AssignTs)
  VALUES (EntityID, NoteID, EmployeeID, AppointmentID, ReminderDesc, PriorityInd, AssignTs) $$;

-- Adds a history row to a note (the service sends ActionFlag 1: add).
CREATE FUNCTION sNOTE_ModNoteHistory(ActionFlag int, EntityID int, NoteID int, Added_EmployeeID int, NoteActionTypeID int,
  Content varchar, UpdatedDate timestamp) RETURNS void LANGUAGE sql AS $$
  INSERT INTO NoteHistory (EntityID, NoteID, Added_EmployeeID, NoteActionTypeID, Content, UpdatedDate)
  VALUES (EntityID, NoteID, Added_EmployeeID, NoteActionTypeID, Content, UpdatedDate) $$;

-- The reminders of an employee that start by ToDate: the notes assigned to them with an appointment that is not deleted,
-- earliest first. Notes are the one kind of reminder kept here (IdType 'N').
CREATE FUNCTION sNOTE_GetEmpReminderList(EntityID int, EmpID int, ToDate timestamp) RETURNS TABLE (IdType varchar, ID int,
  StartDt timestamp, Type varchar, Title varchar, LastUpdated timestamp, ClientName varchar, PriorityInd smallint, EntityId int,
  IdTypeOrder varchar) LANGUAGE sql AS $$
  SELECT 'N'::varchar, H.NoteID, A.StartDt, NT.Description, COALESCE(H.SubTitle, ''), H.UpdatedTs, COALESCE(P.SortName, ''),
    NA.PriorityInd, H.EntityID, '1'::varchar
  FROM NoteAssignedEmployees NA
  INNER JOIN NotesHeader H ON H.NoteID = NA.NoteID
  INNER JOIN Appointment A ON A.AppointmentID = NA.AppointmentID
  INNER JOIN NoteType NT ON NT.NoteTypeID = H.NoteTypeID
  LEFT JOIN Profile P ON P.ProfileID = H.OwnerID
  WHERE NA.EntityID = sNOTE_GetEmpReminderList.EntityID AND NA.EmployeeID = EmpID AND A.StartDt <= ToDate AND A.DeletedBy IS NULL
  ORDER BY A.StartDt, H.NoteID $$;

-- The notes as the search finds them: the record's kind and name (NoteLink: the owner profile), the employee who added
-- the note (NoteOwner) and who last updated it.
CREATE VIEW vSEARCH_RefTypeNote AS
  SELECT H.NoteID, 'N'::varchar AS NoteIDType, H.SubTitle AS NoteTitle, NT.Description AS NoteType, P.SortName AS NoteLink,
    concat_ws(' ', AP.FName, AP.LName) AS NoteOwner, H.AddedTs AS AddedTS, H.UpdatedTs AS UpdatedTS,
    concat_ws(' ', UP.FName, UP.LName) AS Updatedby, H.EntityID, H.NoteTypeID
  FROM NotesHeader H
  LEFT JOIN NoteType NT ON NT.NoteTypeID = H.NoteTypeID
  LEFT JOIN Profile P ON P.ProfileID = H.OwnerID
  LEFT JOIN Employee AE ON AE.EmployeeID = H.AddedBy LEFT JOIN Profile AP ON AP.ProfileID = AE.ProfileID
  LEFT JOIN Employee UE ON UE.EmployeeID = H.UpdatedBy LEFT JOIN Profile UP ON UP.ProfileID = UE.ProfileID;

-- An employee's appointments, with DeletedInd; Calendar reads these columns.
CREATE VIEW vCAL_Appointment AS
  SELECT AppointmentID, OwnerEmployeeID, StartDt, Duration, AllDayInd, ReoccurringInd, ReminderCde, ReminderValue, LastRemindedDt,
    Title, Description, NotifiedOthersInd, DisplayAsCde, PrivateInd, GUIOptionCde, GUIFlags, CreatedBy, DeletedBy, DeletedDt,
    MeetingInd, Location, DeletedBy IS NOT NULL AS DeletedInd
  FROM Appointment;

-- The single (not recurring) appointments of an employee that start between StartDt and EndDt.
CREATE FUNCTION sCAL_FetchAppointmentsWithDeletes(StartDt timestamp, EndDt timestamp, OwnerEmployeeID int)
RETURNS SETOF vCAL_Appointment LANGUAGE sql AS $$
  SELECT * FROM vCAL_Appointment A WHERE A.OwnerEmployeeID = sCAL_FetchAppointmentsWithDeletes.OwnerEmployeeID
    AND A.StartDt BETWEEN sCAL_FetchAppointmentsWithDeletes.StartDt AND EndDt AND A.ReoccurringInd = 0
  ORDER BY A.StartDt $$;

CREATE FUNCTION sCAL_FetchAppointments(StartDt timestamp, EndDt timestamp, OwnerEmployeeID int)
RETURNS SETOF vCAL_Appointment LANGUAGE sql AS $$
  SELECT * FROM sCAL_FetchAppointmentsWithDeletes(StartDt, EndDt, OwnerEmployeeID) WHERE NOT DeletedInd $$;

-- The recurring appointments with their recurrence.
CREATE VIEW vCAL_Reccuring AS
  SELECT A.*, R.RecurrenceID, R.PatternCde, R.DayFlags, R.IterationCde, R.IntervalCde, R.DayNo, R.MonthNo, R.Every, R.EndDt
  FROM vCAL_Appointment A INNER JOIN Recurrence R ON R.AppointmentID = A.AppointmentID;

-- The recurring appointments of an employee, those that end before CutoffDate left out (NULL: none left out).
CREATE FUNCTION sCAL_FetchReccuringWithDeletes(OwnerEmployeeID int, CutoffDate timestamp) RETURNS SETOF vCAL_Reccuring
LANGUAGE sql AS $$
  SELECT * FROM vCAL_Reccuring A WHERE A.OwnerEmployeeID = sCAL_FetchReccuringWithDeletes.OwnerEmployeeID
    AND (CutoffDate IS NULL OR A.EndDt >= CutoffDate OR A.EndDt = '1899-12-30')
  ORDER BY A.StartDt $$;

CREATE FUNCTION sCAL_FetchReccuring(OwnerEmployeeID int, CutoffDate timestamp) RETURNS SETOF vCAL_Reccuring LANGUAGE sql AS $$
  SELECT * FROM sCAL_FetchReccuringWithDeletes(OwnerEmployeeID, CutoffDate) WHERE NOT DeletedInd $$;
