-- An agency's database: its people and companies.
CREATE TABLE Profile (ProfileID serial PRIMARY KEY, EntityID int, LogonUID varchar(20), FName varchar, MName varchar, LName varchar,
  SortName varchar, ActiveInd smallint DEFAULT 1, DeleteFlag smallint DEFAULT 0);
-- A client's, contact's or individual's particulars (sCLN_ProfProfileInsert).
ALTER TABLE Profile ADD COLUMN ProfileStatusID int, ADD COLUMN Code varchar, ADD COLUMN Prefix varchar, ADD COLUMN Suffix varchar,
  ADD COLUMN NickName varchar, ADD COLUMN Salutation varchar, ADD COLUMN CompanyName varchar, ADD COLUMN Title varchar,
  ADD COLUMN Gender varchar, ADD COLUMN MaritalStatus varchar, ADD COLUMN DOB timestamp, ADD COLUMN TaxID varchar, ADD COLUMN SSN varchar,
  ADD COLUMN LicenseNo varchar, ADD COLUMN LicenseStateCd varchar, ADD COLUMN CitizenshipCd varchar, ADD COLUMN LanguageCd varchar,
  ADD COLUMN AddedBy int, ADD COLUMN AddedTs timestamp DEFAULT localtimestamp;
-- The classes of profiles (ProfileClassLookup gives each profile its classes) and the types within each class.
CREATE TABLE ProfileClass (ProfileClassID smallint PRIMARY KEY, ClassType varchar NOT NULL, ClassName varchar NOT NULL);
INSERT INTO ProfileClass VALUES (1, 'C', 'Client'), (2, 'K', 'Contact'), (3, 'I', 'Individual'), (4, 'PR', 'Prospect');
CREATE TABLE ProfileType (ProfileTypeID smallint PRIMARY KEY, Description varchar NOT NULL, ProfileClassID smallint NOT NULL);
INSERT INTO ProfileType VALUES (1, 'Commercial', 1), (2, 'Personal', 1), (3, 'Contact', 2), (4, 'Insurance Company', 2),
  (5, 'Client Individual', 3), (6, 'Contact Individual', 3), (7, 'Commercial Prospect', 4), (8, 'Personal Prospect', 4);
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
  UpdatedBy int, LastPrintedDt timestamp, AttachmentCount int);
-- The categories that documents are filed in.
CREATE TABLE TFCategory (TFCategoryID serial PRIMARY KEY, Description varchar NOT NULL);

-- The agency's entities (its offices or companies, each named by its profile), and the states of profiles.
CREATE TABLE Entity (EntityID smallint PRIMARY KEY, ProfileID int NOT NULL);
CREATE TABLE ProfileStatus (ProfileStatusID smallint PRIMARY KEY, Description varchar NOT NULL);

-- A person's full name from its parts, leaving out the empty ones.
CREATE OR REPLACE FUNCTION fSYS_FullName(FName varchar, MName varchar, LName varchar) RETURNS varchar LANGUAGE sql AS $$
  SELECT concat_ws(' ', NULLIF(trim(FName), ''), NULLIF(trim(MName), ''), NULLIF(trim(LName), ''))::varchar $$;
