-- The document list of a profile, as the Clients and Documents services read it (core tables only).

-- The documents that a profile keeps (RefID: the profile; ProfileType its class type, 'C' client ...), last changed
-- between StartDt and EndDt, hidden ones only when ShowHidden is 1, of one category unless TFCategoryID is NULL or 0.
-- DocType 'O' is the profile's own document, 'P' a policy's and 'L' a claim's (RefID); DocLink is the profile's name;
-- IsCertificate is 1 for a certificate's XSet file (.xst).
CREATE FUNCTION sCLN_GetDocumentList(EntityID int, ProfileType varchar, RefID int, StartDt timestamp, EndDt timestamp, ShowHidden int,
  TFCategoryID int DEFAULT NULL)
RETURNS TABLE (ID int, IDType varchar, DocType varchar, TFDocumentID int, Description varchar, Filename varchar, DocLink varchar,
  LastUpdated timestamp, UpdatedBy varchar, RefID int, GroupName varchar, LastPrintedDt timestamp, Ext varchar, HideInd smallint,
  IsCertificate smallint) LANGUAGE sql STABLE AS $$
  SELECT D.OwnerID, upper($2)::varchar, COALESCE(D.DocType, 'O')::varchar, D.TFDocumentID, D.DocDesc, D.FileName,
    concat_ws(' ', NULLIF(P.FName, ''), NULLIF(P.MName, ''), NULLIF(P.LName, ''))::varchar, COALESCE(D.UpdatedTs, D.AddedTs),
    (SELECT concat_ws(' ', NULLIF(EP.FName, ''), NULLIF(EP.MName, ''), NULLIF(EP.LName, '')) FROM Employee E
       INNER JOIN Profile EP ON EP.ProfileID = E.ProfileID WHERE E.EmployeeID = COALESCE(D.UpdatedBy, D.AddedBy))::varchar,
    D.RefID, G.GroupName, D.LastPrintedDt, D.Ext, COALESCE(D.HideInd, 0)::smallint,
    CASE WHEN lower(COALESCE(D.Ext, '')) IN ('xst', '.xst') THEN 1 ELSE 0 END::smallint
  FROM TFDocument D LEFT JOIN Profile P ON P.ProfileID = D.OwnerID LEFT JOIN TFGroup G ON G.TFGroupID = D.TFGroupID
  WHERE D.EntityID = $1 AND D.OwnerID = $3 AND COALESCE(D.UpdatedTs, D.AddedTs) BETWEEN $4 AND $5
    AND ($6 = 1 OR COALESCE(D.HideInd, 0) = 0) AND ($7 IS NULL OR $7 = 0 OR D.TFCategoryID = $7)
  ORDER BY COALESCE(D.UpdatedTs, D.AddedTs) DESC, D.TFDocumentID $$;
