-- The policy search (Policies.SimpleSearch): the entity's policies whose number or client's name or sort name holds the
-- search key, each with its latest version. plpgsql, because the tables come from agency_policy.sql, which runs later.
CREATE FUNCTION sSearch_PolicySimple(EntityID int, SearchKey varchar, EmployeeID int)
RETURNS TABLE (PolicyID int, PolTrackingID int, SortName varchar, ClientName varchar, PolicyNo varchar, LOBCd varchar,
  PolicyStatus varchar, EffDt timestamp, ExpDt timestamp, PremiumAmt numeric, Producer varchar, CSR varchar, Company varchar,
  ClientProfileID int)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY
  SELECT P.PolicyID, T.PolTrackingID, C.SortName, concat_ws(' ', C.FName, C.MName, C.LName)::varchar, P.PolicyNo, P.LOBCode,
    P.Status, T.EffDt, T.ExpDt, T.PremiumAmt, NULLIF(concat_ws(' ', PP.FName, PP.LName), '')::varchar,
    NULLIF(concat_ws(' ', CP.FName, CP.LName), '')::varchar, N.FName, C.ProfileID
  FROM Policy P
  INNER JOIN Profile C ON C.ProfileID = P.ProfileID
  INNER JOIN PolTracking T ON T.PolTrackingID = (SELECT MAX(V.PolTrackingID) FROM PolTracking V WHERE V.PolicyID = P.PolicyID)
  INNER JOIN CompanyNAIC CN ON CN.CompanyNAICID = P.CompanyNAICID
  INNER JOIN Profile N ON N.ProfileID = CN.ProfileID
  LEFT JOIN Employee PE ON PE.EmployeeID = P.Producer_EmployeeID
  LEFT JOIN Profile PP ON PP.ProfileID = PE.ProfileID
  LEFT JOIN Employee CE ON CE.EmployeeID = P.CSR_EmployeeID
  LEFT JOIN Profile CP ON CP.ProfileID = CE.ProfileID
  WHERE C.EntityID = sSearch_PolicySimple.EntityID
    AND (P.PolicyNo ILIKE '%' || SearchKey || '%' OR concat_ws(' ', C.FName, C.MName, C.LName) ILIKE '%' || SearchKey || '%'
      OR C.SortName ILIKE '%' || SearchKey || '%')
  ORDER BY 4, P.PolicyNo;
END $$;
