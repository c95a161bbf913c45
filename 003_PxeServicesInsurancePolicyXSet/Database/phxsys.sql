-- The system database PHXSYS: the agencies with their databases, file stores and licences; the sessions that hold
-- the licences' seats; which actions users may call; and the log of requests.
CREATE TABLE Agency (AgencyID serial PRIMARY KEY, AgencyName varchar NOT NULL UNIQUE, DatabaseName varchar NOT NULL, FileStore varchar,
  LicenseAgencyID varchar, LicenseSeats int NOT NULL DEFAULT 1);
CREATE TABLE PxeSession (SessionKey varchar PRIMARY KEY, AgencyID int NOT NULL, EmployeeID int, UserName varchar, MachineName varchar,
  RemoteAddress varchar, SpecialRole varchar, LastAccessDt timestamp);
-- Action is a LIKE pattern of SOAP actions; a row without agency or user holds for every one.
CREATE TABLE ActionPermission (Action varchar NOT NULL, AgencyName varchar, UserName varchar, Allowed smallint NOT NULL);
INSERT INTO ActionPermission (Action, Allowed) VALUES ('%', 1);
CREATE TABLE LOGBadRequest (LOGBadRequestID serial PRIMARY KEY, AgencyName varchar(255), UserName varchar(255), SessionKey varchar(255),
  MachineName varchar(255), RemoteAddress varchar(255), Action varchar(255), SpecialRole varchar(255), Reason varchar(255), Suspicious smallint,
  LoggedDt timestamp DEFAULT localtimestamp);
CREATE TABLE LOGRequest (LOGRequestID serial PRIMARY KEY, AgencyName varchar(255), UserName varchar(255), SessionKey varchar(255),
  MachineName varchar(255), RemoteAddress varchar(255), Action varchar(255), SpecialRole varchar(255), LoggedDt timestamp DEFAULT localtimestamp);
CREATE TABLE LOGResponse (LOGResponseID serial PRIMARY KEY, LOGRequestID bigint, ElapsedMilliseconds bigint, IsFault smallint,
  LoggedDt timestamp DEFAULT localtimestamp);
