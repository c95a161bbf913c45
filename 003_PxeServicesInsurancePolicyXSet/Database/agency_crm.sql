-- An agency's clients, prospects, contacts and individuals: their classes, addresses, phones and e-mail addresses
-- (the rollodex), links, accounts, claims, comments, own fields and certificates; the searches over them and the
-- procedures that read and create them. Policies are the Policy table's (agency_policy.sql); the procedures read
-- tables of later files, so their bodies are checked when they first run.
SET check_function_bodies = off;

-- A profile's classes: 1 client, 2 contact, 3 individual, 4 prospect (ProfileClass).
CREATE TABLE ProfileClassLookup (ProfileID int NOT NULL, ProfileClassID int NOT NULL, PRIMARY KEY (ProfileID, ProfileClassID));
CREATE TABLE ClientStatus (ClientStatusID int PRIMARY KEY, Description varchar NOT NULL);
INSERT INTO ClientStatus VALUES (1, 'Active'), (2, 'Inactive'), (3, 'Lost');
CREATE TABLE ActBranch (ActBranchID serial PRIMARY KEY, Code varchar, Branch varchar);
CREATE TABLE ActDivision (ActDivisionID serial PRIMARY KEY, Code varchar, Division varchar);
CREATE TABLE ActDepartment (ActDepartmentID serial PRIMARY KEY, Code varchar, Department varchar);
INSERT INTO ActBranch (Code, Branch) VALUES ('NOBRN', 'No Branch');
INSERT INTO ActDivision (Code, Division) VALUES ('NODIV', 'No Division');
INSERT INTO ActDepartment (Code, Department) VALUES ('NODEP', 'No Department');
CREATE TABLE Client (ProfileID int PRIMARY KEY, EntityID int, ProfileTypeID int, ClientStatusID int, StatementsInd smallint,
  Producer_EmployeeID int, CSR_EmployeeID int, AccountingContact_EmployeeID int, ActBranchID int, ActDivisionID int, ActDepartmentID int,
  Terms varchar, FinanceChargeInd smallint DEFAULT 0, ClientSinceDt timestamp DEFAULT localtimestamp, AddedBy int);
CREATE TABLE Prospect (ProfileID int PRIMARY KEY, ProfileTypeID int, ClientStatusID int, Producer_EmployeeID int, CSR_EmployeeID int, AddedBy int);
CREATE TABLE Contact (ProfileID int PRIMARY KEY, ProfileTypeID int, AddedBy int);
CREATE TABLE Individual (ProfileID int PRIMARY KEY, ProfileTypeID int, Employer varchar, Occupation varchar, AddedBy int);
-- The individuals of a client, a contact or a prospect, with what they are to it.
CREATE TABLE ClientIndividual (ProfileID int NOT NULL, ProfileTypeID int, Client_ProfileID int NOT NULL, Relation varchar, AddedBy int);
CREATE TABLE ContactIndividual (ProfileID int NOT NULL, ProfileTypeID int, Contact_ProfileID int NOT NULL, Relation varchar, AddedBy int);
CREATE TABLE ProspectIndividual (ProfileID int NOT NULL, Prospect_ProfileID int NOT NULL, Relation varchar);
-- A prospect's submission: a policy (Policy.ProfileID is the prospect) that is being quoted.
CREATE TABLE Submission (SubmissionID serial PRIMARY KEY, Prospect_ProfileID int NOT NULL, PolicyID int NOT NULL);
-- AddressTypeID: 1 mailing (the one summaries show), 2 previous, 3 location, 4 billing.
CREATE TABLE Address (AddressID serial PRIMARY KEY, ProfileID int NOT NULL, AddressTypeID int NOT NULL, Addr1 varchar, Addr2 varchar,
  City varchar, StateCode varchar, ZipCode varchar);
CREATE TABLE RollodexMethodType (RollodexMethodTypeID smallint PRIMARY KEY, Description varchar NOT NULL);
INSERT INTO RollodexMethodType VALUES (1, 'Phone'), (2, 'Business Phone'), (3, 'Fax'), (4, 'Pager'), (101, 'Email'),
  (102, 'Other Email'), (151, 'Web Site'), (152, 'FTP Site'), (153, 'Mobile Phone'), (154, 'Social Media');
CREATE TABLE RollodexMethod (RollodexMethodID serial PRIMARY KEY, ProfileID int NOT NULL, RollodexMethodTypeID smallint NOT NULL,
  Value varchar, Ext int, Description varchar, AllowAutoAdd smallint DEFAULT 0, DistMethodInd smallint DEFAULT 0, OptOut smallint DEFAULT 0,
  AddedBy int, AddedTs timestamp DEFAULT localtimestamp);
-- A profile with rows here is open only to the employees they name; any other profile is open to every employee.
CREATE TABLE ProfileAccess (ProfileID int NOT NULL, EmployeeID int NOT NULL, PRIMARY KEY (ProfileID, EmployeeID));
-- A client's receivables: BillMethod 'A' agency bill or 'D' direct bill, aged by DueDt; EffDt after today is a future item.
CREATE TABLE ActInvoice (ActInvoiceID serial PRIMARY KEY, ProfileID int NOT NULL, BillMethod varchar(1) NOT NULL, EffDt timestamp,
  DueDt timestamp, Amount numeric NOT NULL DEFAULT 0, Balance numeric NOT NULL DEFAULT 0);
-- Status: 'Open', 'Closed' or 'Subrogation' (the first letter colours the claim in the add-in).
CREATE TABLE PolClaim (PolClaimID serial PRIMARY KEY, PolicyID int NOT NULL, ClaimCode varchar, CoClaimCode varchar, Status varchar,
  LossDt timestamp, ReportDt timestamp, CauseOfLoss varchar, Catastrophe varchar, LossDesc varchar, ProbableLossAmt numeric,
  CoReserveAmt numeric, TotalPymtAmt numeric, Assign_EmployeeID int, UpdateDt timestamp, Update_EmployeeID int);
-- Comments on a profile (ProfileID) or on one of its items: Level 'Client', 'Individual', 'Policy' or 'Claim' with the item's id.
CREATE TABLE ProfileComment (ProfileCommentID serial PRIMARY KEY, ProfileID int NOT NULL, Level varchar NOT NULL, RefID int,
  Item varchar, Comments varchar);
-- The values of the agency's own fields, by group, for a profile.
CREATE TABLE UniqueData (UniqueDataID serial PRIMARY KEY, ProfileID int NOT NULL, GroupName varchar, FieldName varchar, DataValue varchar);


-- 1 when the employee may see the profile: it belongs to the entity and, if ProfileAccess names employees for it, the
-- employee is one of them; else 0. RefID (an item of the profile) does not narrow it.
CREATE OR REPLACE FUNCTION fSYS_UserPermission(EntityID int, EmployeeID int, ProfileID int, RefID int) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN EXISTS (SELECT 1 FROM Profile P WHERE P.ProfileID = $3 AND P.EntityID = $1)
    AND (NOT EXISTS (SELECT 1 FROM ProfileAccess A WHERE A.ProfileID = $3)
      OR EXISTS (SELECT 1 FROM ProfileAccess A WHERE A.ProfileID = $3 AND A.EmployeeID = $2)) THEN 1 ELSE 0 END $$;

-- An employee's name.
CREATE FUNCTION fCLN_EmployeeName(EmployeeID int) RETURNS varchar LANGUAGE sql STABLE AS $$
  SELECT fSYS_FullName(P.FName, P.MName, P.LName) FROM Employee E INNER JOIN Profile P ON P.ProfileID = E.ProfileID WHERE E.EmployeeID = $1 $$;

-- 'CommentLogo' when the item has a comment, else NULL.
CREATE FUNCTION fCLN_CommentLogo(Level varchar, RefID int) RETURNS varchar LANGUAGE sql STABLE AS $$
  SELECT 'CommentLogo'::varchar WHERE EXISTS (SELECT 1 FROM ProfileComment C WHERE C.Level = $1 AND C.RefID = $2) $$;

-- The first value of a profile's rollodex of one type, with its extension.
CREATE FUNCTION fCLN_Rollodex(ProfileID int, RollodexMethodTypeID int) RETURNS TABLE (Value varchar, Ext int) LANGUAGE sql STABLE AS $$
  SELECT R.Value, R.Ext FROM RollodexMethod R WHERE R.ProfileID = $1 AND R.RollodexMethodTypeID = $2 ORDER BY R.RollodexMethodID LIMIT 1 $$;

-- Whether the profile's name, sort name, company, code or e-mail address holds the key, without case.
CREATE FUNCTION fCLN_ProfileHasKey(P Profile, SearchKey varchar) RETURNS boolean LANGUAGE sql STABLE AS $$
  SELECT fSYS_FullName($1.FName, $1.MName, $1.LName) ILIKE '%' || $2 || '%' OR $1.SortName ILIKE '%' || $2 || '%'
    OR $1.CompanyName ILIKE '%' || $2 || '%' OR $1.Code ILIKE '%' || $2 || '%'
    OR EXISTS (SELECT 1 FROM RollodexMethod R WHERE R.ProfileID = $1.ProfileID AND R.RollodexMethodTypeID IN (101, 102) AND R.Value ILIKE '%' || $2 || '%') $$;

-- The profiles of the entity that have this e-mail address (compared without case), once for each class they have.
CREATE FUNCTION sSearch_Email(EntityID int, SearchKey varchar)
RETURNS TABLE (Value varchar, ProfileId int, FName varchar, ClassName varchar, ClassType varchar, AllowAutoAdd smallint) LANGUAGE sql STABLE AS $$
  SELECT R.Value, P.ProfileID, fSYS_FullName(P.FName, P.MName, P.LName), PC.ClassName, PC.ClassType, COALESCE(R.AllowAutoAdd, 0)::smallint
  FROM RollodexMethod R INNER JOIN Profile P ON P.ProfileID = R.ProfileID
    INNER JOIN ProfileClassLookup L ON L.ProfileID = P.ProfileID INNER JOIN ProfileClass PC ON PC.ProfileClassID = L.ProfileClassID
  WHERE P.EntityID = $1 AND COALESCE(P.DeleteFlag, 0) <> 1 AND R.RollodexMethodTypeID IN (101, 102) AND lower(R.Value) = lower($2)
  ORDER BY P.ProfileID, L.ProfileClassID $$;

-- The profile that an id of this kind stands for, with the class code the add-in reads: a client ('C'), contact ('K' or
-- 'CONTACT'), individual ('I', 'INDIVIDUAL' or 'PROSPECTINDIVIDUAL') or prospect ('PR' or 'PROSPECT') itself, or the client
-- of a policy ('P', 'POLICY' or 'SUBMISSION') or of a claim ('CL' or 'CLAIM').
CREATE FUNCTION sSearch_ProfileDetails(EntityID int, ProfileID int, ProfileType varchar)
RETURNS TABLE (ProfileId int, FName varchar, ClassName varchar, ClassType varchar) LANGUAGE sql STABLE AS $$
  WITH T (Code) AS (SELECT CASE upper($3) WHEN 'CONTACT' THEN 'K' WHEN 'INDIVIDUAL' THEN 'I' WHEN 'PROSPECTINDIVIDUAL' THEN 'I'
    WHEN 'PROSPECT' THEN 'PR' WHEN 'POLICY' THEN 'P' WHEN 'SUBMISSION' THEN 'P' WHEN 'CLAIM' THEN 'CL' ELSE upper($3) END)
  SELECT P.ProfileID, fSYS_FullName(P.FName, P.MName, P.LName), PC.ClassName, PC.ClassType
  FROM T, Profile P INNER JOIN ProfileClassLookup L ON L.ProfileID = P.ProfileID INNER JOIN ProfileClass PC ON PC.ProfileClassID = L.ProfileClassID
  WHERE P.EntityID = $1 AND P.ProfileID = $2 AND upper(PC.ClassType) = T.Code
  UNION ALL
  SELECT P.ProfileID, fSYS_FullName(P.FName, P.MName, P.LName), 'Policy', 'P'
  FROM T, Policy PO INNER JOIN Profile P ON P.ProfileID = PO.ProfileID
  WHERE P.EntityID = $1 AND PO.PolicyID = $2 AND T.Code = 'P'
  UNION ALL
  SELECT P.ProfileID, fSYS_FullName(P.FName, P.MName, P.LName), 'Claim', 'CL'
  FROM T, PolClaim C INNER JOIN Policy PO ON PO.PolicyID = C.PolicyID INNER JOIN Profile P ON P.ProfileID = PO.ProfileID
  WHERE P.EntityID = $1 AND C.PolClaimID = $2 AND T.Code = 'CL' $$;

-- The clients of the entity that the employee may see (any, for employee 0) whose name, sort name, company, code or
-- e-mail address holds the key, without case.
CREATE FUNCTION sSearch_ClientSimple(EntityID int, SearchKey varchar, EmployeeID int)
RETURNS TABLE (ClientName varchar, ProfileId int, SortName varchar, SecondaryName varchar, ClientID varchar, ClientType varchar,
  Producer varchar, CSR varchar, Status varchar, Active smallint, Address varchar, City varchar, State varchar, Zip varchar) LANGUAGE sql STABLE AS $$
  SELECT fSYS_FullName(P.FName, P.MName, P.LName), P.ProfileID, P.SortName, P.CompanyName, P.Code, COALESCE(PT.Description, ''),
    fCLN_EmployeeName(C.Producer_EmployeeID), fCLN_EmployeeName(C.CSR_EmployeeID), COALESCE(S.Description, ''), COALESCE(P.ActiveInd, 0),
    A.Addr1, A.City, A.StateCode, A.ZipCode
  FROM Profile P INNER JOIN Client C ON C.ProfileID = P.ProfileID LEFT JOIN ProfileType PT ON PT.ProfileTypeID = C.ProfileTypeID
    LEFT JOIN ClientStatus S ON S.ClientStatusID = C.ClientStatusID
    LEFT JOIN LATERAL (SELECT * FROM Address A WHERE A.ProfileID = P.ProfileID AND A.AddressTypeID = 1 ORDER BY A.AddressID LIMIT 1) A ON true
  WHERE P.EntityID = $1 AND COALESCE(P.DeleteFlag, 0) <> 1 AND (fSYS_UserPermission($1, $3, P.ProfileID, NULL) = 1 OR $3 = 0)
    AND fCLN_ProfileHasKey(P, $2)
  ORDER BY P.SortName, P.ProfileID $$;

-- The prospects of the entity found as sSearch_ClientSimple finds clients.
CREATE FUNCTION sSearch_ProspectSimple(EntityID int, SearchKey varchar, EmployeeID int)
RETURNS TABLE (ProspectName varchar, ProfileId int, SortName varchar, SecondaryName varchar, ProspectType varchar, Producer varchar,
  CSR varchar, Status varchar, Active smallint, Address varchar, City varchar, State varchar, Zip varchar) LANGUAGE sql STABLE AS $$
  SELECT fSYS_FullName(P.FName, P.MName, P.LName), P.ProfileID, P.SortName, P.CompanyName, COALESCE(PT.Description, ''),
    fCLN_EmployeeName(R.Producer_EmployeeID), fCLN_EmployeeName(R.CSR_EmployeeID), COALESCE(S.Description, ''), COALESCE(P.ActiveInd, 0),
    A.Addr1, A.City, A.StateCode, A.ZipCode
  FROM Profile P INNER JOIN Prospect R ON R.ProfileID = P.ProfileID LEFT JOIN ProfileType PT ON PT.ProfileTypeID = R.ProfileTypeID
    LEFT JOIN ClientStatus S ON S.ClientStatusID = R.ClientStatusID
    LEFT JOIN LATERAL (SELECT * FROM Address A WHERE A.ProfileID = P.ProfileID AND A.AddressTypeID = 1 ORDER BY A.AddressID LIMIT 1) A ON true
  WHERE P.EntityID = $1 AND COALESCE(P.DeleteFlag, 0) <> 1 AND (fSYS_UserPermission($1, $3, P.ProfileID, NULL) = 1 OR $3 = 0)
    AND fCLN_ProfileHasKey(P, $2)
  ORDER BY P.SortName, P.ProfileID $$;

-- A client of the entity, if the employee may see it (any, for employee 0), in seven result sets: (1) profile with
-- mailing address, phone, fax, e-mail and web site; (2) people, type, status and accounts; (3) open reminders;
-- (4) claims; (5) policies; (6) phones; (7) individuals.
CREATE FUNCTION sCLN_GetClient(EntityID int, ProfileID int, EmployeeID int) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
  id int := sCLN_GetClient.ProfileID;
  ok boolean := fSYS_UserPermission(sCLN_GetClient.EntityID, sCLN_GetClient.EmployeeID, sCLN_GetClient.ProfileID, NULL) = 1
    OR sCLN_GetClient.EmployeeID = 0;
  c1 refcursor; c2 refcursor; c3 refcursor; c4 refcursor; c5 refcursor; c6 refcursor; c7 refcursor;
BEGIN
  OPEN c1 FOR SELECT P.ProfileID, fSYS_FullName(P.FName, P.MName, P.LName) AS FullName, A.Addr1, A.Addr2, A.City, A.StateCode AS State,
      A.ZipCode AS ZIP, PH.Value AS Phone, PH.Ext AS PhoneExt, FX.Value AS Fax, FX.Ext AS FaxExt, EM.Value AS Email, WB.Value AS Web
    FROM Profile P
      LEFT JOIN LATERAL (SELECT * FROM Address A WHERE A.ProfileID = P.ProfileID AND A.AddressTypeID = 1 ORDER BY A.AddressID LIMIT 1) A ON true
      LEFT JOIN LATERAL fCLN_Rollodex(P.ProfileID, 1) PH ON true LEFT JOIN LATERAL fCLN_Rollodex(P.ProfileID, 3) FX ON true
      LEFT JOIN LATERAL fCLN_Rollodex(P.ProfileID, 101) EM ON true LEFT JOIN LATERAL fCLN_Rollodex(P.ProfileID, 151) WB ON true
    WHERE ok AND P.ProfileID = id;
  RETURN NEXT c1;
  OPEN c2 FOR SELECT fCLN_EmployeeName(C.Producer_EmployeeID) AS Producer, fCLN_EmployeeName(C.CSR_EmployeeID) AS CSR,
      fCLN_EmployeeName(C.AccountingContact_EmployeeID) AS AccountingContact, PT.Description AS ClientType, S.Description AS ClientStatus,
      to_char(C.ClientSinceDt, 'YYYY-MM-DD') AS ClientSince,
      'Current' AS BalCurrentLabel, COALESCE(SUM(I.Balance) FILTER (WHERE I.DueDt IS NULL OR I.DueDt >= current_date), 0) AS CurrBalance,
      '1-30 Days' AS Bal30Label, COALESCE(SUM(I.Balance) FILTER (WHERE current_date - I.DueDt::date BETWEEN 1 AND 30), 0) AS ACBal30,
      '31-60 Days' AS Bal60Label, COALESCE(SUM(I.Balance) FILTER (WHERE current_date - I.DueDt::date BETWEEN 31 AND 60), 0) AS ACBal60,
      '61-90 Days' AS Bal90Label, COALESCE(SUM(I.Balance) FILTER (WHERE current_date - I.DueDt::date BETWEEN 61 AND 90), 0) AS ACBal90,
      'Over 90 Days' AS Bal90PlusLabel, COALESCE(SUM(I.Balance) FILTER (WHERE current_date - I.DueDt::date > 90), 0) AS "ACBal90+",
      C.Terms, CASE WHEN C.FinanceChargeInd = 1 THEN 'Yes' ELSE 'No' END AS FinanceCharges,
      CASE WHEN C.StatementsInd = 1 THEN 'Yes' ELSE 'No' END AS Statements,
      COALESCE(SUM(I.Amount) FILTER (WHERE I.BillMethod = 'A' AND I.EffDt >= date_trunc('year', localtimestamp) AND I.EffDt <= localtimestamp), 0) AS YTDAgencyBill,
      COALESCE(SUM(I.Amount) FILTER (WHERE I.BillMethod = 'D' AND I.EffDt >= date_trunc('year', localtimestamp) AND I.EffDt <= localtimestamp), 0) AS YTDDirectBill,
      COALESCE(SUM(I.Amount) FILTER (WHERE I.BillMethod = 'A' AND I.EffDt > localtimestamp), 0) AS FIAgencyBill,
      COALESCE(SUM(I.Amount) FILTER (WHERE I.BillMethod = 'D' AND I.EffDt > localtimestamp), 0) AS FIDirectBill
    FROM Client C LEFT JOIN ProfileType PT ON PT.ProfileTypeID = C.ProfileTypeID LEFT JOIN ClientStatus S ON S.ClientStatusID = C.ClientStatusID
      LEFT JOIN ActInvoice I ON I.ProfileID = C.ProfileID
    WHERE ok AND C.ProfileID = id
    GROUP BY C.ProfileID, PT.Description, S.Description;
  RETURN NEXT c2;
  OPEN c3 FOR SELECT N.NoteID, to_char(N.ReminderDt, 'YYYY-MM-DD HH24:MI:SS') AS ReminderDate, N.SubTitle AS NoteTitle,
      COALESCE(N.UpdatedTs, N.AddedTs) AS LastUpdated
    FROM (SELECT H.*, (SELECT MIN(A.StartDt) FROM NoteAssignedEmployees NA INNER JOIN Appointment A ON A.AppointmentID = NA.AppointmentID
      WHERE NA.NoteID = H.NoteID AND A.DeletedBy IS NULL) AS ReminderDt FROM NotesHeader H) N
    WHERE ok AND N.OwnerID = id AND N.ReminderDt IS NOT NULL ORDER BY N.ReminderDt;
  RETURN NEXT c3;
  OPEN c4 FOR SELECT C.PolClaimID, C.ClaimCode, C.Status, C.LossDt, PO.PolicyNo, fCLN_CommentLogo('Claim', C.PolClaimID) AS CommentLogo
    FROM PolClaim C INNER JOIN Policy PO ON PO.PolicyID = C.PolicyID WHERE ok AND PO.ProfileID = id ORDER BY C.LossDt DESC, C.PolClaimID;
  RETURN NEXT c4;
  OPEN c5 FOR SELECT PO.PolicyID, PO.PolicyNo, PO.Status, PO.EffDt, PO.LOBCode, fCLN_EmployeeName(PO.Producer_EmployeeID) AS Producer,
      fCLN_EmployeeName(PO.CSR_EmployeeID) AS CSR, fSYS_FullName(CP.FName, CP.MName, CP.LName) AS CompanyLogo,
      fCLN_CommentLogo('Policy', PO.PolicyID) AS CommentLogo
    FROM Policy PO LEFT JOIN CompanyNAIC N ON N.CompanyNAICID = PO.CompanyNAICID LEFT JOIN Profile CP ON CP.ProfileID = N.ProfileID
    WHERE ok AND PO.ProfileID = id AND NOT EXISTS (SELECT 1 FROM Submission S WHERE S.PolicyID = PO.PolicyID)
    ORDER BY PO.EffDt DESC, PO.PolicyID;
  RETURN NEXT c5;
  OPEN c6 FOR SELECT T.Description AS Type, R.Value, R.Ext, R.Description
    FROM RollodexMethod R INNER JOIN RollodexMethodType T ON T.RollodexMethodTypeID = R.RollodexMethodTypeID
    WHERE ok AND R.ProfileID = id AND R.RollodexMethodTypeID IN (1, 2, 3, 4, 153) ORDER BY R.RollodexMethodTypeID, R.RollodexMethodID;
  RETURN NEXT c6;
  OPEN c7 FOR SELECT P.ProfileID, fSYS_FullName(P.FName, P.MName, P.LName) AS FullName, PH.Value AS Phone, PH.Ext AS PhoneExt,
      EM.Value AS Email, fCLN_CommentLogo('Individual', P.ProfileID) AS CommentLogo
    FROM ClientIndividual CI INNER JOIN Profile P ON P.ProfileID = CI.ProfileID
      LEFT JOIN LATERAL fCLN_Rollodex(P.ProfileID, 1) PH ON true LEFT JOIN LATERAL fCLN_Rollodex(P.ProfileID, 101) EM ON true
    WHERE ok AND CI.Client_ProfileID = id ORDER BY P.SortName, P.ProfileID;
  RETURN NEXT c7;
END $$;

-- The client as the add-in shows it: the result sets of sCLN_GetClient.
CREATE FUNCTION sPLUGIN_GetClient(EntityID int, ProfileID int, EmployeeID int) RETURNS SETOF refcursor LANGUAGE sql AS $$
  SELECT sCLN_GetClient($1, $2, $3) $$;

-- A prospect of the entity, if the employee may see it, in three result sets: (1) profile and type; (2) submissions;
-- (3) individuals.
CREATE FUNCTION sPLUGIN_GetProspect(EntityID int, ProfileID int, EmployeeID int) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
  id int := sPLUGIN_GetProspect.ProfileID;
  ok boolean := fSYS_UserPermission(sPLUGIN_GetProspect.EntityID, sPLUGIN_GetProspect.EmployeeID, sPLUGIN_GetProspect.ProfileID, NULL) = 1
    OR sPLUGIN_GetProspect.EmployeeID = 0;
  c1 refcursor; c2 refcursor; c3 refcursor;
BEGIN
  OPEN c1 FOR SELECT P.ProfileID, fSYS_FullName(P.FName, P.MName, P.LName) AS FullName, PT.Description AS ProspectType
    FROM Profile P INNER JOIN Prospect R ON R.ProfileID = P.ProfileID LEFT JOIN ProfileType PT ON PT.ProfileTypeID = R.ProfileTypeID
    WHERE ok AND P.ProfileID = id;
  RETURN NEXT c1;
  OPEN c2 FOR SELECT PO.PolicyID, PO.PolicyNo, PO.Status, PO.EffDt, PO.LOBCode AS LOBCd, fCLN_EmployeeName(PO.Producer_EmployeeID) AS Producer,
      fCLN_EmployeeName(PO.CSR_EmployeeID) AS CSR, fSYS_FullName(CP.FName, CP.MName, CP.LName) AS CompanyLogo,
      fCLN_CommentLogo('Policy', PO.PolicyID) AS CommentLogo, S.SubmissionID
    FROM Submission S INNER JOIN Policy PO ON PO.PolicyID = S.PolicyID LEFT JOIN CompanyNAIC N ON N.CompanyNAICID = PO.CompanyNAICID
      LEFT JOIN Profile CP ON CP.ProfileID = N.ProfileID
    WHERE ok AND S.Prospect_ProfileID = id ORDER BY PO.EffDt DESC, S.SubmissionID;
  RETURN NEXT c2;
  OPEN c3 FOR SELECT P.ProfileID, fSYS_FullName(P.FName, P.MName, P.LName) AS FullName, PH.Value AS Phone, EM.Value AS Email,
      fCLN_CommentLogo('Individual', P.ProfileID) AS CommentLogo, PI.Prospect_ProfileID AS ProspectProfileID
    FROM ProspectIndividual PI INNER JOIN Profile P ON P.ProfileID = PI.ProfileID
      LEFT JOIN LATERAL fCLN_Rollodex(P.ProfileID, 1) PH ON true LEFT JOIN LATERAL fCLN_Rollodex(P.ProfileID, 101) EM ON true
    WHERE ok AND PI.Prospect_ProfileID = id ORDER BY P.SortName, P.ProfileID;
  RETURN NEXT c3;
END $$;

-- The documents a profile keeps, shown ones only, with their groups: DocType 'O' the profile's own, 'P' a policy's,
-- 'L' a claim's (RefID).
CREATE FUNCTION sDoC_GetDocTree(ProfileID int)
RETURNS TABLE (TFDocumentID int, OwnerID int, DocType varchar, RefID int, TFFolderID int, TFGroupID int, GroupName varchar, TFileIndex int,
  Filename varchar, DocDesc varchar) LANGUAGE sql STABLE AS $$
  SELECT D.TFDocumentID, D.OwnerID, COALESCE(D.DocType, 'O'), D.RefID, COALESCE(D.TFFolderID, 0), D.TFGroupID, G.GroupName, D.TFileIndex,
    D.FileName, D.DocDesc
  FROM TFDocument D LEFT JOIN TFGroup G ON G.TFGroupID = D.TFGroupID
  WHERE D.OwnerID = $1 AND COALESCE(D.HideInd, 0) = 0
  ORDER BY G.GroupName, D.FileName, D.TFDocumentID $$;

-- The individuals of a client ('C') or of a contact ('K').
CREATE FUNCTION sCLN_GetIndividualList(EntityID int, ProfileID int, ProfileType varchar)
RETURNS TABLE (ID int, Salutation varchar, FullName varchar, Title varchar, Relation varchar, DOB timestamp, TaxID varchar, LicenseNo varchar,
  ActiveInd smallint) LANGUAGE sql STABLE AS $$
  SELECT P.ProfileID, P.Salutation, fSYS_FullName(P.FName, P.MName, P.LName), P.Title, L.Relation, P.DOB, P.TaxID, P.LicenseNo, P.ActiveInd
  FROM (SELECT CI.ProfileID, CI.Relation FROM ClientIndividual CI WHERE CI.Client_ProfileID = $2 AND upper($3) = 'C'
        UNION ALL
        SELECT KI.ProfileID, KI.Relation FROM ContactIndividual KI WHERE KI.Contact_ProfileID = $2 AND upper($3) = 'K') L
    INNER JOIN Profile P ON P.ProfileID = L.ProfileID
  WHERE P.EntityID = $1
  ORDER BY P.SortName, P.ProfileID $$;

-- A client's policies, with the latest tracking of each.
CREATE FUNCTION sCLN_GetPolicyList(EntityID int, ProfileID int)
RETURNS TABLE (PolicyID int, PolTrackingID int, PolicyNo varchar, Status varchar, LOBCode varchar, EffDt timestamp, ExpDt timestamp,
  Producer varchar, CSR varchar, Premium numeric, InsuredName varchar, Company varchar, ActivityStatus varchar, TrnTS timestamp) LANGUAGE sql STABLE AS $$
  SELECT PO.PolicyID, (SELECT MAX(T.PolTrackingID) FROM PolTracking T WHERE T.PolicyID = PO.PolicyID), PO.PolicyNo, PO.Status, PO.LOBCode,
    PO.EffDt, PO.ExpDt, fCLN_EmployeeName(PO.Producer_EmployeeID), fCLN_EmployeeName(PO.CSR_EmployeeID), PO.Premium,
    fSYS_FullName(P.FName, P.MName, P.LName), fSYS_FullName(CP.FName, CP.MName, CP.LName), PO.ActivityStatus, PO.TrnTS
  FROM Policy PO INNER JOIN Profile P ON P.ProfileID = PO.ProfileID LEFT JOIN CompanyNAIC N ON N.CompanyNAICID = PO.CompanyNAICID
    LEFT JOIN Profile CP ON CP.ProfileID = N.ProfileID
  WHERE P.EntityID = $1 AND PO.ProfileID = $2 AND NOT EXISTS (SELECT 1 FROM Submission S WHERE S.PolicyID = PO.PolicyID)
  ORDER BY PO.EffDt DESC, PO.PolicyID $$;

-- The claims on a client's policies, amounts as currency text ("$1,234.50").
CREATE FUNCTION sCLN_GetClaimList(EntityID int, ProfileID int)
RETURNS TABLE (PolClaimID int, ClaimCode varchar, CoClaimCode varchar, ClaimStatus varchar, LossDt timestamp, ReportDt timestamp, PolicyNo varchar,
  EffDt timestamp, NAICCode varchar, CauseOfLoss varchar, Catastrophe varchar, LossDesc varchar, ProbableLossAmt varchar, CoReserveAmt varchar,
  TotalPymtAmt varchar, LOBCode varchar, Assign_Employee varchar, UpdateDt timestamp, Update_Employee varchar, ClientName varchar) LANGUAGE sql STABLE AS $$
  SELECT C.PolClaimID, C.ClaimCode, C.CoClaimCode, C.Status, C.LossDt, C.ReportDt, PO.PolicyNo, PO.EffDt, N.NAICCode, C.CauseOfLoss,
    C.Catastrophe, C.LossDesc, '$' || to_char(C.ProbableLossAmt, 'FM999,999,999,990.00'), '$' || to_char(C.CoReserveAmt, 'FM999,999,999,990.00'),
    '$' || to_char(C.TotalPymtAmt, 'FM999,999,999,990.00'), PO.LOBCode, fCLN_EmployeeName(C.Assign_EmployeeID), C.UpdateDt,
    fCLN_EmployeeName(C.Update_EmployeeID), fSYS_FullName(P.FName, P.MName, P.LName)
  FROM PolClaim C INNER JOIN Policy PO ON PO.PolicyID = C.PolicyID INNER JOIN Profile P ON P.ProfileID = PO.ProfileID
    LEFT JOIN CompanyNAIC N ON N.CompanyNAICID = PO.CompanyNAICID
  WHERE P.EntityID = $1 AND PO.ProfileID = $2
  ORDER BY C.LossDt DESC, C.PolClaimID $$;

-- The notes kept on a profile, each with what it is about: its policy's number, its claim's code or the profile's name.
CREATE FUNCTION sNOTE_GetNotesListByType(EntityID int, OwnID int)
RETURNS TABLE (NoteID int, NoteTitle varchar, RefType varchar, NoteLink varchar, AddedTs timestamp, LastUpdated timestamp, UpdatedBy varchar)
LANGUAGE sql STABLE AS $$
  SELECT N.NoteID, N.SubTitle, T.Description,
    COALESCE(CASE T.Description WHEN 'Policy' THEN (SELECT PO.PolicyNo FROM Policy PO WHERE PO.PolicyID = N.RefID)
      WHEN 'Claim' THEN (SELECT C.ClaimCode FROM PolClaim C WHERE C.PolClaimID = N.RefID) END, fSYS_FullName(P.FName, P.MName, P.LName)),
    N.AddedTs, COALESCE(N.UpdatedTs, N.AddedTs), fCLN_EmployeeName(COALESCE(N.UpdatedBy, N.AddedBy))
  FROM NotesHeader N INNER JOIN Profile P ON P.ProfileID = N.OwnerID LEFT JOIN NoteType T ON T.NoteTypeID = N.NoteTypeID
  WHERE N.EntityID = $1 AND N.OwnerID = $2
  ORDER BY COALESCE(N.UpdatedTs, N.AddedTs) DESC, N.NoteID $$;

-- The comments on a profile ('C' client, 'K' contact ...) and on its items.
CREATE FUNCTION sCLN_GetCommentList(EntityID int, ProfileID int, ProfileType varchar)
RETURNS TABLE (ProfileID int, Item varchar, Level varchar, Comments varchar) LANGUAGE sql STABLE AS $$
  SELECT C.ProfileID, C.Item, C.Level, C.Comments
  FROM ProfileComment C INNER JOIN Profile P ON P.ProfileID = C.ProfileID
  WHERE P.EntityID = $1 AND C.ProfileID = $2
  ORDER BY C.ProfileCommentID $$;

-- The values of the agency's own fields for a profile.
CREATE FUNCTION sCLN_GetUniqueDataList(EntityID int, ProfileID int)
RETURNS TABLE (UniqueDataID int, GroupName varchar, FieldName varchar, DataValue varchar) LANGUAGE sql STABLE AS $$
  SELECT U.UniqueDataID, U.GroupName, U.FieldName, U.DataValue
  FROM UniqueData U INNER JOIN Profile P ON P.ProfileID = U.ProfileID
  WHERE P.EntityID = $1 AND U.ProfileID = $2
  ORDER BY U.GroupName, U.FieldName, U.UniqueDataID $$;

-- The certificates issued for a client.
CREATE FUNCTION sCERT_GetCertificates(ProfileID int)
RETURNS TABLE (CertificateID int, FormName varchar, CertHolderName varchar, CertHolderDisplayAddress varchar, Policies varchar,
  DescriptionOfOperation varchar, IssueDate timestamp, CancellationDays int, AdditionalInsured smallint, Description varchar, DateAdded timestamp,
  AddedBy varchar) LANGUAGE sql STABLE AS $$
  SELECT C.CertificateID, C.FormName, C.CertHolderName, C.CertHolderDisplayAddress, C.Policies, C.DescriptionOfOperation, C.IssueDate,
    C.CancellationDays, C.AdditionalInsured, C.Description, C.DateAdded, fCLN_EmployeeName(C.AddedBy)
  FROM Certificate C WHERE C.ProfileID = $1
  ORDER BY C.IssueDate DESC, C.CertificateID $$;

-- The e-mail addresses of a client ('Client') or a contact ('Contact') and of its individuals: Type 'Client', 'Contact'
-- or 'Individual', with the name of whom each belongs to.
CREATE FUNCTION sCLN_GetEmailByType(EntityID int, Type varchar, ProfileID int)
RETURNS TABLE (Type varchar, Name varchar, Email varchar) LANGUAGE sql STABLE AS $$
  SELECT L.Type, fSYS_FullName(P.FName, P.MName, P.LName), R.Value
  FROM (SELECT $3 AS ProfileID, initcap($2)::varchar AS Type, 0 AS Ord
        UNION ALL
        SELECT CI.ProfileID, 'Individual', 1 FROM ClientIndividual CI WHERE CI.Client_ProfileID = $3 AND lower($2) = 'client'
        UNION ALL
        SELECT KI.ProfileID, 'Individual', 1 FROM ContactIndividual KI WHERE KI.Contact_ProfileID = $3 AND lower($2) = 'contact') L
    INNER JOIN Profile P ON P.ProfileID = L.ProfileID INNER JOIN RollodexMethod R ON R.ProfileID = P.ProfileID
  WHERE P.EntityID = $1 AND R.RollodexMethodTypeID IN (101, 102) AND NOT LEN(R.Value) = 0
  ORDER BY L.Ord, P.SortName, P.ProfileID, R.RollodexMethodTypeID, R.RollodexMethodID $$;

-- Creates a profile; its new id comes back in ProfileIDOUT.
CREATE FUNCTION sCLN_ProfProfileInsert(EntityID int, ProfileStatusID int, ActiveInd int, Gender varchar, MaritalStatus varchar, Code varchar,
  Prefix varchar, FName varchar, MName varchar, LName varchar, Salutation varchar, CompanyName varchar, SortName varchar, Title varchar,
  DOB timestamp, TaxID varchar, SSN varchar, LicenseNo varchar, Suffix varchar, NickName varchar, LicenseStateCd varchar, CitizenshipCd varchar,
  LanguageCd varchar, INOUT ProfileIDOUT int, EmployeeID int) LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO Profile (EntityID, ProfileStatusID, ActiveInd, Gender, MaritalStatus, Code, Prefix, FName, MName, LName, Salutation, CompanyName,
    SortName, Title, DOB, TaxID, SSN, LicenseNo, Suffix, NickName, LicenseStateCd, CitizenshipCd, LanguageCd, AddedBy)
  VALUES (EntityID, ProfileStatusID, ActiveInd, Gender, MaritalStatus, Code, Prefix, FName, MName, LName, Salutation, CompanyName,
    SortName, Title, DOB, TaxID, SSN, LicenseNo, Suffix, NickName, LicenseStateCd, CitizenshipCd, LanguageCd, EmployeeID)
  RETURNING Profile.ProfileID INTO ProfileIDOUT;
END $$;

-- Makes a profile a client, in the agency's accounting branch, division and department.
CREATE FUNCTION sCLN_ProfClientInsert(ProfileID int, ProfileTypeID int, ClientStatusID int, StatementsInd int, Producer_EmployeeID int,
  CSR_EmployeeID int, ActBranchID int, ActDivisionID int, ActDepartmentID int, EmployeeID int, EntityID int) RETURNS void LANGUAGE sql AS $$
  INSERT INTO Client (ProfileID, EntityID, ProfileTypeID, ClientStatusID, StatementsInd, Producer_EmployeeID, CSR_EmployeeID, ActBranchID,
    ActDivisionID, ActDepartmentID, AddedBy) VALUES ($1, $11, $2, $3, $4, $5, $6, $7, $8, $9, $10);
  INSERT INTO ProfileClassLookup (ProfileID, ProfileClassID) VALUES ($1, 1) ON CONFLICT DO NOTHING $$;

-- Adds a phone, e-mail address ... (RollodexMethodType) to a profile.
CREATE FUNCTION sCLN_ProfRollodexInsert(ProfileID int, RollodexMethodTypeID int, Value varchar, Ext int, Description varchar, EmployeeID int,
  AllowAutoAdd int, DistMethodInd int, OptOut int DEFAULT 0) RETURNS void LANGUAGE sql AS $$
  INSERT INTO RollodexMethod (ProfileID, RollodexMethodTypeID, Value, Ext, Description, AddedBy, AllowAutoAdd, DistMethodInd, OptOut)
  VALUES ($1, $2, $3, $4, $5, $6, $7, $8, COALESCE($9, 0)) $$;

-- The individuals, once for each client ('CI'), contact ('KI') or prospect ('PI') they belong to (RelationID), or once
-- as 'I' when they belong to none.
CREATE VIEW vSEARCH_Individual AS
  SELECT P.ProfileID, COALESCE(L.IDType, 'I')::varchar AS IDType, P.SortName AS "Individual Sort Name",
    fSYS_FullName(P.FName, P.MName, P.LName) AS "Individual Name", P.Code AS "Individual ID", P.ActiveInd AS Active, L.RelationID, P.EntityID
  FROM Profile P INNER JOIN ProfileClassLookup PCL ON PCL.ProfileID = P.ProfileID AND PCL.ProfileClassID = 3
    LEFT JOIN LATERAL (SELECT 'CI' AS IDType, CI.Client_ProfileID AS RelationID FROM ClientIndividual CI WHERE CI.ProfileID = P.ProfileID
      UNION ALL SELECT 'KI', KI.Contact_ProfileID FROM ContactIndividual KI WHERE KI.ProfileID = P.ProfileID
      UNION ALL SELECT 'PI', PI.Prospect_ProfileID FROM ProspectIndividual PI WHERE PI.ProfileID = P.ProfileID) L ON true
  WHERE COALESCE(P.DeleteFlag, 0) <> 1;

-- The contacts of the entity (IDType 'K', RelationID the contact itself) found as sSearch_ClientSimple finds clients;
-- ContactCategory is the contact's type.
CREATE FUNCTION sSearch_ContactSimple(EntityID int, SearchKey varchar, EmployeeID int)
RETURNS TABLE (ContactName varchar, IDType varchar, ProfileId int, SortName varchar, ContactCategory varchar, ContactID varchar, Active smallint,
  RelationID int, Address varchar, City varchar, State varchar, Zip varchar) LANGUAGE sql STABLE AS $$
  SELECT fSYS_FullName(P.FName, P.MName, P.LName), 'K'::varchar, P.ProfileID, P.SortName, PT.Description, P.Code, P.ActiveInd, P.ProfileID,
    A.Addr1, A.City, A.StateCode, A.ZipCode
  FROM Profile P INNER JOIN Contact K ON K.ProfileID = P.ProfileID LEFT JOIN ProfileType PT ON PT.ProfileTypeID = K.ProfileTypeID
    LEFT JOIN LATERAL (SELECT * FROM Address A WHERE A.ProfileID = P.ProfileID AND A.AddressTypeID = 1 ORDER BY A.AddressID LIMIT 1) A ON true
  WHERE P.EntityID = $1 AND COALESCE(P.DeleteFlag, 0) <> 1 AND (fSYS_UserPermission($1, $3, P.ProfileID, NULL) = 1 OR $3 = 0)
    AND fCLN_ProfileHasKey(P, $2)
  ORDER BY P.SortName, P.ProfileID $$;

-- The individuals of the entity (as vSEARCH_Individual gives them) found as sSearch_ClientSimple finds clients.
CREATE FUNCTION sSearch_IndividualSimple(EntityID int, SearchKey varchar, EmployeeID int)
RETURNS TABLE (IndividualName varchar, IDType varchar, ProfileId int, SortName varchar, IndividualCode varchar, Active smallint, RelationID int,
  Address varchar, City varchar, State varchar, Zip varchar) LANGUAGE sql STABLE AS $$
  SELECT I."Individual Name", I.IDType, I.ProfileID, I."Individual Sort Name", I."Individual ID", I.Active, I.RelationID,
    A.Addr1, A.City, A.StateCode, A.ZipCode
  FROM vSEARCH_Individual I
    LEFT JOIN LATERAL (SELECT * FROM Address A WHERE A.ProfileID = I.ProfileID AND A.AddressTypeID = 1 ORDER BY A.AddressID LIMIT 1) A ON true
  WHERE I.EntityID = $1 AND (fSYS_UserPermission($1, $3, I.ProfileID, NULL) = 1 OR $3 = 0)
    AND (I."Individual Name" ILIKE '%' || $2 || '%' OR I."Individual Sort Name" ILIKE '%' || $2 || '%' OR I."Individual ID" ILIKE '%' || $2 || '%'
      OR EXISTS (SELECT 1 FROM RollodexMethod R WHERE R.ProfileID = I.ProfileID AND R.RollodexMethodTypeID IN (101, 102) AND R.Value ILIKE '%' || $2 || '%'))
  ORDER BY I."Individual Sort Name", I.ProfileID, I.IDType, I.RelationID $$;

-- Makes a profile a contact.
CREATE FUNCTION sCLN_ProfContactInsert(ProfileID int, ProfileTypeID int, EmployeeID int) RETURNS void LANGUAGE sql AS $$
  INSERT INTO Contact (ProfileID, ProfileTypeID, AddedBy) VALUES ($1, $2, $3);
  INSERT INTO ProfileClassLookup (ProfileID, ProfileClassID) VALUES ($1, 2) ON CONFLICT DO NOTHING $$;

-- Makes a profile an individual.
CREATE FUNCTION sCLN_ProfIndividualInsert(ProfileID int, ProfileTypeID int, Employer varchar, Occupation varchar, EmployeeID int)
RETURNS void LANGUAGE sql AS $$
  INSERT INTO Individual (ProfileID, ProfileTypeID, Employer, Occupation, AddedBy) VALUES ($1, $2, $3, $4, $5);
  INSERT INTO ProfileClassLookup (ProfileID, ProfileClassID) VALUES ($1, 3) ON CONFLICT DO NOTHING $$;

-- Makes an individual one of a client's, with what it is to the client.
CREATE FUNCTION sCLN_ProfClientIndividualInsert(ProfileID int, ProfileTypeID int, Client_ProfileID int, Relation varchar, EmployeeID int)
RETURNS void LANGUAGE sql AS $$
  INSERT INTO ClientIndividual (ProfileID, ProfileTypeID, Client_ProfileID, Relation, AddedBy) VALUES ($1, $2, $3, $4, $5) $$;

-- Makes an individual one of a contact's, with what it is to the contact.
CREATE FUNCTION sCLN_ProfContactIndividualInsert(ProfileID int, ProfileTypeID int, Contact_ProfileID int, Relation varchar, EmployeeID int)
RETURNS void LANGUAGE sql AS $$
  INSERT INTO ContactIndividual (ProfileID, ProfileTypeID, Contact_ProfileID, Relation, AddedBy) VALUES ($1, $2, $3, $4, $5) $$;

RESET check_function_bodies;
