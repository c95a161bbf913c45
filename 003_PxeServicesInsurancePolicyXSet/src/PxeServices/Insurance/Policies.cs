/*
 * Carries the policy service operations, and each call creates a CallContext to reach the agency's
 * database proxies. SimpleSearch runs a stored procedure, passing the caller's employee id along
 * with the search arguments, and returns at most 100 results. GetPolicy hands the version id to
 * PolicyLoader.LoadPolicy, which assembles the whole policy. GetCodeList queries the system
 * database for the codes of one field, letting state overrides replace the base sequence and
 * description.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IdentityModel.Tokens;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Activation;
using PxeServices.Insurance.Policy;
using PxeServices.Insurance.Policy.XSet;

namespace PxeServices.Insurance
{
  /// <summary>
  /// WCF service that provides access to insurance policy objects and related data
  /// </summary>
  [ServiceBehavior(Namespace = "http://agency-services.example")]
  [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
  public class Policies : IPolicies
  {
    /// <summary>
    /// Returns a list of policies that match the specified search criterion
    /// </summary>
    /// <param name="entityID">Entity Type</param>
    /// <param name="searchKey">Search String</param>
    /// <returns></returns>
    public PolicySearchResultList SimpleSearch(int entityID, string searchKey)
    {
      var c = new CallContext();
      var cmd = new SqlCommand("EXEC sSearch_PolicySimple @EntityID, @SearchKey, @EmployeeID");
      var p = cmd.Parameters.Add("@EntityID", SqlDbType.Int);
      p.Value = entityID;
      // The VarChar size is taken from searchKey.Length, so a null searchKey throws here before
      // any query is sent.
      p = cmd.Parameters.Add("@SearchKey", SqlDbType.VarChar, searchKey.Length);
      p.Value = searchKey;
      p = cmd.Parameters.Add("@EmployeeID", SqlDbType.Int);
      p.Value = c.EmployeeId;

      var list = new PolicySearchResultList();
      using (var reader = c.Agency.DatabaseProxy.ExecuteReader(cmd))
      {
        // These column names must match what sSearch_PolicySimple returns, or GetOrdinal fails
        // before any row is read.
        var iPolicyID = reader.GetOrdinal("PolicyID");
        var iPolTrackingID = reader.GetOrdinal("PolTrackingID");
        var iSortName = reader.GetOrdinal("SortName");
        var iClientName = reader.GetOrdinal("ClientName");
        var iPolicyNo = reader.GetOrdinal("PolicyNo");
        var iLOBCd = reader.GetOrdinal("LOBCd");
        var iPolicyStatus = reader.GetOrdinal("PolicyStatus");
        var iEffDt = reader.GetOrdinal("EffDt");
        var iExpDt = reader.GetOrdinal("ExpDt");
        var iPremiumAmt = reader.GetOrdinal("PremiumAmt");
        var iProducer = reader.GetOrdinal("Producer");
        var iCSR = reader.GetOrdinal("CSR");
        var iCompany = reader.GetOrdinal("Company");
        var iClientProfileID = reader.GetOrdinal("ClientProfileID");

        var count = 0;
        while (reader.Read())
        {
          var item = new PolicySearchResult();
          item.PolicyID = reader.GetInt32(iPolicyID);
          item.PolTrackingID = reader.GetInt32(iPolTrackingID);
          // Only SortName, Producer and CSR are checked for DBNull and are left unset when NULL.
          // Every other column is read directly, so a NULL in any of them makes the read fail.
          if (!reader.IsDBNull(iSortName))
          {
            item.SortName = reader.GetString(iSortName);
          }
          item.ClientName = reader.GetString(iClientName);
          item.PolicyNo = reader.GetString(iPolicyNo);
          item.LOBCd = reader.GetString(iLOBCd);
          item.PolicyStatus = reader.GetString(iPolicyStatus);
          item.EffDt = reader.GetDateTime(iEffDt);
          item.ExpDt = reader.GetDateTime(iExpDt);
          item.PremiumAmt = reader.GetDecimal(iPremiumAmt);
          if (!reader.IsDBNull(iProducer))
          {
            item.Producer = reader.GetString(iProducer);
          }
          if (!reader.IsDBNull(iCSR))
          {
            item.CSR = reader.GetString(iCSR);
          }
          item.Company = reader.GetString(iCompany);
          item.ClientProfileID = reader.GetInt32(iClientProfileID);

          list.Add(item);
          ++count;
          // The loop stops after the 100th row is added. For example, if the procedure returns 250
          // rows, the first 100 in the procedure's order come back and the rest are never read.
          if (count >= 100)
          {
            break;
          }
        }
      }
      return list;
    }

    /// <summary>
    /// Returns a policy object corresponding to the specified policy version id
    /// </summary>
    /// <param name="policyVersionId"></param>
    /// <returns></returns>
    [DataContractPreserveRefs]
    public Policy.Policy GetPolicy(int policyVersionId)
    {
      var ctx = new CallContext();

      // Errors from loading propagate to the caller. For an unknown version id, PolicyLoader works
      // with header id 0.
      return PolicyLoader.LoadPolicy(ctx.Agency.DatabaseProxy, policyVersionId);
    }

    /// <summary>
    /// Retrieves the list of code options for the specified code field
    /// </summary>
    /// <param name="lobCd"></param>
    /// <param name="stateCd"></param>
    /// <param name="codeName"></param>
    /// <returns>A list of codes and descriptions for the specified field</returns>
    public CodeDescriptionList GetCodeList(string lobCd, string stateCd, string codeName)
    {
      var ctx = new CallContext();
      // Alias a gives the code names defined for the LOB and alias. Alias b gives the base codes,
      // those whose OverrideInd is not 'O'. Alias c gives override rows for the same code that
      // apply to the requested state or to no state. COALESCE takes Seq and Description from the
      // override when one exists, or from the base row otherwise, while Code always comes from the
      // base row. A base row with a NULL StateCd passes the state filter for any state. Sorting
      // uses the base sequence even when an override sequence is returned.
      const string CMD = @"SELECT COALESCE(c.Seq, b.Seq) AS Seq,
	                                 b.SISCode AS Code,
	                                 COALESCE(c.Description, b.Description) AS Description
                                 FROM (SELECT DISTINCT * FROM vPOL_POLLOBCode) a
                                 LEFT JOIN (SELECT * FROM vPOL_AllCodeList WHERE NOT COALESCE(OverrideInd, '') = 'O') b
                                     ON a.POLCodeNameID = b.POLCodeNameID
                                 LEFT JOIN (SELECT * FROM vPOL_AllCodeList WHERE OverrideInd = 'O' AND COALESCE(StateCd, @StateCd) = @StateCd) c
                                     ON a.POLCodeNameID = c.POLCodeNameID AND b.SISCode = c.SISCode
                                 WHERE a.LOBCd = @LOBCd AND COALESCE(b.StateCd, @StateCd) = @StateCd AND a.Alias = @CodeName
                                 ORDER BY b.Seq, b.SISCode";
      SqlCommand cmd = new SqlCommand(CMD);
      // Each VarChar size comes from the argument's length, so a null lobCd, stateCd or codeName
      // throws here.
      var p = cmd.Parameters.Add("@LOBCd", SqlDbType.VarChar, lobCd.Length);
      p.Value = lobCd;
      p = cmd.Parameters.Add("@StateCd", SqlDbType.VarChar, stateCd.Length);
      p.Value = stateCd;
      p = cmd.Parameters.Add("@CodeName", SqlDbType.VarChar, codeName.Length);
      p.Value = codeName;

      var list = new CodeDescriptionList();
      // Code lists are read through SysDatabaseProxy, while search and policy loading use
      // DatabaseProxy.
      using (var reader = ctx.Agency.SysDatabaseProxy.ExecuteReader(cmd))
      {
        var iSeq = reader.GetOrdinal("Seq");
        var iCode = reader.GetOrdinal("Code");
        var iDescription = reader.GetOrdinal("Description");

        while (reader.Read())
        {
          var item = new CodeDescription();
          // Both joins are LEFT JOINs, so any of the three columns can be NULL, which is why every
          // value goes through a defaultable helper.
          item.Sequence = reader.GetDefaultableInt32(iSeq);
          item.Code = reader.GetDefaultableString(iCode);
          item.Description = reader.GetDefaultableString(iDescription);

          list.Add(item);
        }
      }

      return list;
    }
  }
}
