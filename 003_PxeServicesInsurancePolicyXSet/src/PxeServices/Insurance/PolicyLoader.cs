/*
 * Assembles a policy from the database in a fixed order. LoadPolicy maps the policy version id to
 * its XSET header id. LoadXSetData then reads the header fields and asks PolicyLOBTable which
 * tables the policy's LOB uses. It creates each listed loader by type name through reflection and
 * adds the table that loader returns to the XSetData. The Policy is built from that data, and the
 * writing company name is filled in last, using the version id again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices.Insurance.Policy.XSet;

namespace PxeServices.Insurance
{
  /// <summary>
  /// Provides static methods for retrieving policy data
  /// </summary>
  public class PolicyLoader
  {
    /// <summary>
    /// Loads all the data that comprises a policy object.
    /// </summary>
    /// <param name="database"></param>
    /// <param name="xsetHeaderId"></param>
    /// <returns></returns>
    public static XSetData LoadXSetData(CDatabase database, int xsetHeaderId)
    {
      var xsetData = new XSetData();

      // The header fields are read first. If there is no header row, xsetData keeps its default
      // values and the table loading still runs.
      LoadXSetHeaderInfo(database, xsetHeaderId, xsetData);
      var tableList = GetTableList(database, xsetHeaderId);

      foreach (var t in tableList)
      {
        // Type.GetType needs a name it can resolve, usually assembly-qualified, or it returns null
        // and CreateInstance throws. The type also needs a public parameterless constructor. If
        // the type does not derive from XSetTableLoaderBase, the as cast yields null and the Load
        // call throws.
        var loaderType = Type.GetType(t.LoaderTypeName);
        var loader = Activator.CreateInstance(loaderType) as XSetTableLoaderBase;
        // Every loader receives the same database and header id. The tables are added in the order
        // the query returns them, and that query has no ORDER BY.
        var table = loader.Load(database, xsetHeaderId);

        xsetData.AddTable(table);
      }

      return xsetData;
    }

    /// <summary>
    /// Returns a list of tables that must be queried based on the LOB for the specified
    /// policy.
    /// </summary>
    /// <param name="database"></param>
    /// <param name="xsetHeaderId"></param>
    /// <returns></returns>
    private static List<PolicyLOBTable> GetTableList(CDatabase database, int xsetHeaderId)
    {
      var tableList = new List<PolicyLOBTable>();
      // The nested lookup goes from the header's LOB to PolLOB, using BaseLOB when it is set and
      // the LOB code itself otherwise. A LOB with a BaseLOB therefore loads the base LOB's table
      // list.
      const string CMD =
        @"SELECT LOBCd, TableName, RowType, TableType, LoaderType FROM PolicyLOBTable WHERE LOBCd = (SELECT COALESCE(BaseLOB, LOBCode) FROM PolLOB WHERE LOBCode = (SELECT LOB FROM XSETHeader WHERE XSETHeaderID = @XSETHeaderID))";
      var cmd = new SqlCommand(CMD);
      var p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      p.Value = xsetHeaderId;

      using (var reader = database.ExecuteReader(cmd))
      {
        var iLOBCd = reader.GetOrdinal("LOBCd");
        var iTableName = reader.GetOrdinal("TableName");
        var iRowTypeName = reader.GetOrdinal("RowType");
        var iTableTypeName = reader.GetOrdinal("TableType");
        var iLoaderType = reader.GetOrdinal("LoaderType");

        while (reader.Read())
        {
          var table = new PolicyLOBTable();
          // All five columns are read with GetString, so none of them may be NULL in
          // PolicyLOBTable.
          table.LOBCd = reader.GetString(iLOBCd);
          table.TableName = reader.GetString(iTableName);
          table.RowTypeName = reader.GetString(iRowTypeName);
          table.TableTypeName = reader.GetString(iTableTypeName);
          table.LoaderTypeName = reader.GetString(iLoaderType);

          tableList.Add(table);
        }
      }

      return tableList;
    }

    /// <summary>
    /// Retrieves the XSETHeaderID for a specific PolicyVersionID
    /// </summary>
    /// <param name="database"></param>
    /// <param name="policyVersionId"></param>
    /// <returns></returns>
    public static int GetXSetHeaderID(CDatabase database, int policyVersionId)
    {
      const string CMD = @"SELECT XsetHeaderID FROM PolTracking WHERE PolTrackingID = @PolicyVersionID";
      var cmd = new SqlCommand(CMD);
      var p = cmd.Parameters.Add("@PolicyVersionID", SqlDbType.Int);
      p.Value = policyVersionId;

      using (var reader = database.ExecuteReader(cmd))
      {
        // Only the first matching row is used.
        if (reader.Read())
        {
          return reader.GetInt32(reader.GetOrdinal("XSETHeaderID"));
        }
      }

      // Returns 0 when the version id has no PolTracking row, and LoadPolicy then goes on to query
      // with header id 0.
      return 0;
    }

    /// <summary>
    /// Loads the specified policy version from the database
    /// </summary>
    /// <param name="database"></param>
    /// <param name="policyVersionId"></param>
    /// <returns></returns>
    public static Policy.Policy LoadPolicy(CDatabase database, int policyVersionId)
    {
      // The header id has to be resolved before any XSET data can be read, because every XSET
      // query filters on it.
      var xsetHeaderID = PolicyLoader.GetXSetHeaderID(database, policyVersionId);
      var xsetData = PolicyLoader.LoadXSetData(database, xsetHeaderID);
      var policy = new Policy.Policy(xsetData);

      // Header data is added after the Policy is constructed from the XSET data.
      PolicyLoader.LoadPolicyHeaderData(database, policyVersionId, policy);

      return policy;
    }

    /// <summary>
    /// Loads header information from the XSETHeader table
    /// </summary>
    /// <param name="database"></param>
    /// <param name="xsetHeaderId"></param>
    /// <param name="xsetData"></param>
    private static void LoadXSetHeaderInfo(CDatabase database, int xsetHeaderId, XSetData xsetData)
    {
      const string CMD =
        @"SELECT CompanyID, ControllingStateCd, LOBType, LastXSETID FROM XSETHeader WHERE XSETHeaderID = @XSETHeaderID";

      var cmd = new SqlCommand(CMD);
      var p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      p.Value = xsetHeaderId;

      using (var reader = database.ExecuteReader(cmd))
      {
        if (reader.Read())
        {
          xsetData.CompanyID = reader.GetDefaultableString(reader.GetOrdinal("CompanyID"));
          xsetData.ControllingStateCd = reader.GetDefaultableString(reader.GetOrdinal("ControllingStateCd"));
          xsetData.LOBTypeCd = reader.GetDefaultableString(reader.GetOrdinal("LOBType"));
          // LastId holds one more than the stored LastXSETID, so a stored 41 gives 42. LastXSETID
          // is read with GetInt32, so it must not be NULL.
          xsetData.LastId = reader.GetInt32(reader.GetOrdinal("LastXSETID")) + 1;
        }
      }
    }

    /// <summary>
    /// Follows the version through Policy and CompanyNAIC to the company's Profile and copies FName
    /// into WritingCompanyName. If any join finds no match, no row comes back and the name stays
    /// unchanged.
    /// </summary>
    private static void LoadPolicyHeaderData(CDatabase database, int policyVersionId, Policy.Policy policy)
    {
      const string CMD =
        @"SELECT PR.FName FROM PolTracking T
                INNER JOIN Policy P ON P.PolicyID = T.PolicyID
                INNER JOIN CompanyNAIC CN ON P.CompanyNAICID = CN.CompanyNAICID
                INNER JOIN Profile PR ON PR.ProfileID = CN.ProfileID
                WHERE T.PolTrackingID = @PolTrackingID";

      var cmd = new SqlCommand(CMD);
      var p = cmd.Parameters.Add("@PolTrackingID", SqlDbType.Int);
      p.Value = policyVersionId;

      using (var reader = database.ExecuteReader(cmd))
      {
        if (reader.Read())
        {
          policy.WritingCompanyName = reader.GetDefaultableString(reader.GetOrdinal("FName"));
        }
      }
    }
  }
}
