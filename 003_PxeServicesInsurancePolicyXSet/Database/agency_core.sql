-- An agency's database: its people and companies.
CREATE TABLE Profile (ProfileID serial PRIMARY KEY, EntityID int, LogonUID varchar(20), FName varchar, MName varchar, LName varchar,
  SortName varchar, ActiveInd smallint DEFAULT 1, DeleteFlag smallint DEFAULT 0);
