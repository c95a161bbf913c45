-- Documents and certificates: the kinds of object a document belongs to, the document search, the forms' XML of the
-- XSets, the settings, and the certificates with the form data they print.
CREATE TABLE TFObjectType (ObjectTypeID int PRIMARY KEY, Description varchar);
INSERT INTO TFObjectType (ObjectTypeID, Description) VALUES (0, 'Client'), (2, 'Claim'), (3, 'Policy'), (12, 'Policy'), (13, 'Service'),
  (14, 'Contact'), (15, 'Individual'), (16, 'Prospect'), (17, 'Submission');

-- Every document with what it belongs to (RefType), its owner's name, and who added it.
CREATE VIEW vSEARCH_Document AS
  SELECT D.TFDocumentID, D.FileName, D.DocDesc, T.Description AS RefType, T.Description || ': ' || CONCAT_WS(' ', O.FName, O.LName) AS DocLink,
    CONCAT_WS(' ', O.FName, O.LName) AS DocOwner, D.AddedTs, CONCAT_WS(' ', A.FName, A.LName) AS AddedBy, D.VersionRefID, D.TFGroupID, D.EntityID
  FROM TFDocument D
    LEFT JOIN TFObjectType T ON T.ObjectTypeID = D.ObjectTypeID
    LEFT JOIN Profile O ON O.ProfileID = D.OwnerID
    LEFT JOIN Employee E ON E.EmployeeID = D.AddedBy
    LEFT JOIN Profile A ON A.ProfileID = E.ProfileID;

-- The XML of an XSet's form (GENVIEW as generated, SAVED once saved).
CREATE TABLE GenericXML (XSetHeaderID int PRIMARY KEY, XML varchar);

-- Settings by path, for a context (level 0, key 0: the agency).
CREATE TABLE XESetting (ContextLevel int NOT NULL, ContextKey int NOT NULL, Path varchar NOT NULL, Value varchar NOT NULL,
  PRIMARY KEY (ContextLevel, ContextKey, Path));
INSERT INTO XESetting (ContextLevel, ContextKey, Path, Value) VALUES
  (0, 0, 'Certificates\EnterprisePrint', '0'),
  (0, 0, 'Certificates\SignatureTFDocumentID', '');
CREATE FUNCTION sXE_GetSetting(ContextLevel int, ContextKey int, Path varchar) RETURNS TABLE (Value varchar) LANGUAGE sql AS $$
  SELECT S.Value FROM XESetting S
  WHERE S.ContextLevel = sXE_GetSetting.ContextLevel AND S.ContextKey = sXE_GetSetting.ContextKey AND S.Path = sXE_GetSetting.Path $$;

-- A certificate of insurance of a client (ProfileID) for a certificate holder (a profile): its document, its XSet
-- (XSETCertificate ...), its form, and the vehicle and locations it names.
CREATE TABLE Certificate (CertificateID serial PRIMARY KEY, ProfileID int, CertHolderID int, TFDocumentID int, XSetHeaderID int, FormName varchar,
  XSetVehicleID int, XSetLocationIDs varchar(100), XSetSubLocationIDs varchar(100), CertHolderName varchar, CertHolderDisplayAddress varchar,
  Policies varchar, DescriptionOfOperation varchar, IssueDate timestamp, CancellationDays int, AdditionalInsured smallint DEFAULT 0,
  Description varchar, AddedBy int, DateAdded timestamp DEFAULT localtimestamp);

-- The fields that a certificate's form prints (named as printed, hence quoted); the vehicle is the XSETCertVehicleInfo row of that XSet. Enterprise,
-- Template and the location lists change nothing here.
CREATE FUNCTION sFORM_GetCertificateInfo(CertificateID int, Enterprise int, Template int, XSetVehicleID int, XSetVehicleHeaderID int,
  XSetLocationIDs varchar, XSetSubLocationIDs varchar)
  RETURNS TABLE ("FormName" varchar, "InsuredName" text, "CertHolderName" text, "IssueDate" timestamp, "PolicyNo" varchar, "EffDt" timestamp,
    "ExpDt" timestamp, "CancellationDays" int, "OperationDesc" varchar, "VehicleYear" int, "VehicleMake" varchar, "VehicleModel" varchar, "VIN" varchar)
  LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY
    SELECT C.FormName, CONCAT_WS(' ', I.FName, I.LName), CONCAT_WS(' ', H.FName, H.LName), X.CertIssueDt, X.PolicyNo, X.EffDt, X.ExpDt,
      X.CancDays, X.OperationDesc, V.ModelYr, V.Make, V.Model, V.VIN
    FROM Certificate C
      LEFT JOIN Profile I ON I.ProfileID = C.ProfileID
      LEFT JOIN Profile H ON H.ProfileID = C.CertHolderID
      LEFT JOIN XSETCertificate X ON X.XSETHeaderID = C.XSetHeaderID
      LEFT JOIN XSETCertVehicleInfo V ON V.XSETHeaderID = XSetVehicleHeaderID AND V.XSetID = XSetVehicleID
    WHERE C.CertificateID = CertificateID;
END $$;
