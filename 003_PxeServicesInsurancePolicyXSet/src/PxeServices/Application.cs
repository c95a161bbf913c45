using System.Data;
using System.Data.SqlClient;
using PhxLibS;
using SISNetUtilities;

namespace PxeServices
{
  /// <summary>
  /// The agencies that the system database knows, and their employees
  /// </summary>
  public static class Application
  {
    public static CAgency GetAgencyByName(string agencyName)
    {
      return AgencyFactory.GetAgencyByName(agencyName);
    }

    /// <summary>
    /// Returns the employee id of the agency user with this logon, or 0 when there is none.
    /// </summary>
    public static int GetEmployeeId(CDatabase database, string userName)
    {
      var cmd = new SqlCommand("SELECT E.EmployeeId FROM Employee E INNER JOIN Profile P ON E.ProfileID = P.ProfileID WHERE P.LogonUID = @UserName");
      cmd.Parameters.Add("@UserName", SqlDbType.VarChar).Value = userName;
      using (var reader = database.ExecuteReader(cmd))
      {
        return reader.Read() ? reader.GetInt32(0) : 0;
      }
    }

    public static class AgencyFactory
    {
      /// <summary>
      /// Returns the agency of this name from the system database, or null when there is none.
      /// </summary>
      public static CAgency GetAgencyByName(string agencyName)
      {
        var cmd = new SqlCommand("SELECT AgencyID, DatabaseName, FileStore, LicenseAgencyID FROM Agency WHERE AgencyName = @AgencyName");
        cmd.Parameters.Add("@AgencyName", SqlDbType.VarChar).Value = agencyName;
        using (var reader = Database.DBHelper.GetSystemDatabase().ExecuteReader(cmd))
        {
          if (!reader.Read())
          {
            return null;
          }
          var license = new CLicense { AgencyID = reader.GetDefaultableString(3) };
          return new CAgency(reader.GetInt32(0), reader.GetString(1), reader.GetDefaultableString(2), license);
        }
      }
    }
  }
}
