-- The documents of a profile (OwnerID = RefID) last updated between two dates, with the hidden ones when asked, of one
-- category or (NULL or below 1) of all; newest first. IDType is the profile type asked for.
CREATE FUNCTION sCLN_GetDocumentList(EntityID int, ProfileType varchar, RefID int, StartDt timestamp, EndDt timestamp, ShowHidden int,
  TFCategoryID int DEFAULT NULL) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE c1 refcursor;
BEGIN
  OPEN c1 FOR
    SELECT D.OwnerID AS ID, ProfileType AS IDType, D.DocType, D.TFDocumentID, D.DocDesc AS Description, D.FileName AS Filename,
      CONCAT_WS(' ', O.FName, O.LName) AS DocLink, COALESCE(D.UpdatedTs, D.AddedTs) AS LastUpdated,
      CONCAT_WS(' ', U.FName, U.LName) AS UpdatedBy, D.RefID, G.GroupName, D.LastPrintedDt, D.Ext, D.HideInd,
      CAST(CASE WHEN EXISTS (SELECT 1 FROM Certificate C WHERE C.TFDocumentID = D.TFDocumentID) THEN 1 ELSE 0 END AS smallint) AS IsCertificate
    FROM TFDocument D
      LEFT JOIN TFGroup G ON G.TFGroupID = D.TFGroupID
      LEFT JOIN Profile O ON O.ProfileID = D.OwnerID
      LEFT JOIN Employee E ON E.EmployeeID = COALESCE(D.UpdatedBy, D.AddedBy)
      LEFT JOIN Profile U ON U.ProfileID = E.ProfileID
    WHERE D.EntityID = EntityID AND D.OwnerID = RefID AND COALESCE(D.UpdatedTs, D.AddedTs) BETWEEN StartDt AND EndDt
      AND (ShowHidden = 1 OR D.HideInd = 0) AND (TFCategoryID IS NULL OR TFCategoryID < 1 OR D.TFCategoryID = TFCategoryID)
    ORDER BY COALESCE(D.UpdatedTs, D.AddedTs) DESC;
  RETURN NEXT c1;
END $$;
