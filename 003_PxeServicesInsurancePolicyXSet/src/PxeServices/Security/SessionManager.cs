using System;
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Security
{
  /// <summary>
  /// Keeps the sessions of the system database: an agency has as many as its licence has seats.
  /// </summary>
  public static class SessionManager
  {
    /// <summary>
    /// A session that has not been used for this long frees its seat.
    /// </summary>
    private const int IdleMinutes = 20;

    /// <summary>
    /// Returns the caller's session key: the one given, while its session lasts, or else a new one when the agency
    /// has a free seat; null when all seats are in use.
    /// </summary>
    public static string ValidateOrCreateSession(CDatabase sysDb, int agencyId, int employeeId, string userName, string sessionKey,
      string machineName, string remoteAddress, ref string specialRole)
    {
      var cmd = new SqlCommand(@"DELETE FROM PxeSession WHERE LastAccessDt < @Cutoff;
        UPDATE PxeSession SET LastAccessDt = @Now WHERE SessionKey = @SessionKey AND AgencyID = @AgencyID AND UserName = @UserName;
        SELECT COUNT(*) FROM PxeSession WHERE SessionKey = @SessionKey AND AgencyID = @AgencyID AND UserName = @UserName");
      cmd.Parameters.Add("@Cutoff", SqlDbType.DateTime).Value = DateTime.Now.AddMinutes(-IdleMinutes);
      cmd.Parameters.Add("@Now", SqlDbType.DateTime).Value = DateTime.Now;
      cmd.Parameters.Add("@SessionKey", SqlDbType.VarChar).Value = (object)sessionKey ?? DBNull.Value;
      cmd.Parameters.Add("@AgencyID", SqlDbType.Int).Value = agencyId;
      cmd.Parameters.Add("@UserName", SqlDbType.VarChar).Value = userName;
      if (Convert.ToInt32(sysDb.ExecuteScalar(cmd)) > 0)
      {
        return sessionKey;
      }

      cmd = new SqlCommand(@"INSERT INTO PxeSession (SessionKey, AgencyID, EmployeeID, UserName, MachineName, RemoteAddress, SpecialRole, LastAccessDt)
        SELECT @SessionKey, @AgencyID, @EmployeeID, @UserName, @MachineName, @RemoteAddress, @SpecialRole, @Now
        WHERE (SELECT COUNT(*) FROM PxeSession WHERE AgencyID = @AgencyID) < (SELECT LicenseSeats FROM Agency WHERE AgencyID = @AgencyID);
        SELECT COUNT(*) FROM PxeSession WHERE SessionKey = @SessionKey");
      sessionKey = Guid.NewGuid().ToString("N");
      cmd.Parameters.Add("@SessionKey", SqlDbType.VarChar).Value = sessionKey;
      cmd.Parameters.Add("@AgencyID", SqlDbType.Int).Value = agencyId;
      cmd.Parameters.Add("@EmployeeID", SqlDbType.Int).Value = employeeId;
      cmd.Parameters.Add("@UserName", SqlDbType.VarChar).Value = userName;
      cmd.Parameters.Add("@MachineName", SqlDbType.VarChar).Value = machineName;
      cmd.Parameters.Add("@RemoteAddress", SqlDbType.VarChar).Value = (object)remoteAddress ?? DBNull.Value;
      cmd.Parameters.Add("@SpecialRole", SqlDbType.VarChar).Value = (object)specialRole ?? DBNull.Value;
      cmd.Parameters.Add("@Now", SqlDbType.DateTime).Value = DateTime.Now;
      return Convert.ToInt32(sysDb.ExecuteScalar(cmd)) > 0 ? sessionKey : null;
    }

    public static void DropSession(CDatabase sysDb, string sessionKey)
    {
      var cmd = new SqlCommand("DELETE FROM PxeSession WHERE SessionKey = @SessionKey");
      cmd.Parameters.Add("@SessionKey", SqlDbType.VarChar).Value = sessionKey;
      sysDb.ExecuteNonQuery(cmd);
    }
  }
}
