using System;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Security
{
  /// <summary>
  /// Decides from the system database's ActionPermission rows which actions a user may call
  /// </summary>
  public static class PxeAuthorizor
  {
    /// <summary>
    /// The most specific row whose pattern matches the action decides: one for the user before one for the
    /// agency before one for everybody. Without a matching row the action is not allowed.
    /// </summary>
    public static bool IsAccessAllowed(User user, string action)
    {
      var cmd = new SqlCommand(@"SELECT TOP 1 Allowed FROM ActionPermission
        WHERE @Action LIKE Action AND (AgencyName IS NULL OR AgencyName = @AgencyName) AND (UserName IS NULL OR UserName = @UserName)
        ORDER BY CASE WHEN UserName IS NULL THEN 1 ELSE 0 END, CASE WHEN AgencyName IS NULL THEN 1 ELSE 0 END");
      cmd.Parameters.Add("@Action", SqlDbType.VarChar).Value = (object)action ?? DBNull.Value;
      cmd.Parameters.Add("@AgencyName", SqlDbType.VarChar).Value = user.AgencyName;
      cmd.Parameters.Add("@UserName", SqlDbType.VarChar).Value = user.UserName;
      return Convert.ToBoolean(Database.DBHelper.GetSystemDatabase().ExecuteScalar(cmd) ?? false);
    }
  }
}
