-- An agency's database: its people and companies.
CREATE TABLE Profile (ProfileID serial PRIMARY KEY, EntityID int, LogonUID varchar(20), FName varchar, MName varchar, LName varchar,
  SortName varchar, ActiveInd smallint DEFAULT 1, DeleteFlag smallint DEFAULT 0);
CREATE TABLE Employee (EmployeeID serial PRIMARY KEY, ProfileID int NOT NULL, Password varchar, HideInd smallint DEFAULT 0);

-- The stored password hash of the employee whose logon this is.
CREATE FUNCTION sSYS_Login(UID varchar) RETURNS TABLE (EmployeeID int, Password varchar) LANGUAGE sql AS $$
  SELECT E.EmployeeID, E.Password FROM Employee E INNER JOIN Profile P ON P.ProfileID = E.ProfileID WHERE P.LogonUID = UID $$;

-- The agency's documents: each is a file of the agency's file store, kept by an owner (ObjectTypeID, OwnerID: a
-- profile, a policy ...), in a group and a category.
CREATE TABLE TFGroup (TFGroupID serial PRIMARY KEY, GroupName varchar);
CREATE TABLE TFDocument (TFDocumentID serial PRIMARY KEY, EntityID int, ObjectTypeID int, OwnerID int, DocType varchar(1), RefID int,
  TFFolderID int, TFGroupID int, TFCategoryID int, TFileIndex int, FileName varchar, DocDesc varchar, Ext varchar, VersionRefID int,
  HideInd smallint DEFAULT 0, LockedByEmployeeID int, AddedTs timestamp DEFAULT localtimestamp, AddedBy int, UpdatedTs timestamp,
  UpdatedBy int, LastPrintedDt timestamp);

-- The agency's entities (its offices or companies, each named by its profile), and the kinds and states of profiles.
CREATE TABLE Entity (EntityID smallint PRIMARY KEY, ProfileID int NOT NULL);
CREATE TABLE ProfileClass (ProfileClassID int PRIMARY KEY, ClassType varchar NOT NULL, ClassName varchar NOT NULL);
CREATE TABLE ProfileType (ProfileTypeID smallint PRIMARY KEY, Description varchar NOT NULL, ProfileClassID int NOT NULL);
CREATE TABLE ProfileStatus (ProfileStatusID smallint PRIMARY KEY, Description varchar NOT NULL);

-- A person's full name from its parts, leaving out the empty ones.
CREATE OR REPLACE FUNCTION fSYS_FullName(FName varchar, MName varchar, LName varchar) RETURNS varchar LANGUAGE sql AS $$
  SELECT concat_ws(' ', NULLIF(trim(FName), ''), NULLIF(trim(MName), ''), NULLIF(trim(LName), ''))::varchar $$;
