// Stand-in for the maker's PhxCompS.CTemplateManager, the letter templates' manager: only the check of an employee's
// letter-editor permissions, which the agency's LEPermission table grants by entity, employee and kind of upload.
using System.Data;
using System.Data.SqlClient;
using PhxLibS;

namespace PhxCompS
{
  public class CTemplateManager
  {
    /// <summary>
    /// Whether the agency lets this employee of the entity do this kind of letter-editor upload (add, edit ...).
    /// </summary>
    public bool CheckLetterEditorPermission(int uploadType, int entityID, int employeeID, CAgency agency)
    {
      var cmd = new SqlCommand("SELECT COUNT(*) FROM LEPermission WHERE UploadType = @UploadType AND EntityID = @EntityID AND EmployeeID = @EmployeeID");
      cmd.Parameters.Add("@UploadType", SqlDbType.Int).Value = uploadType;
      cmd.Parameters.Add("@EntityID", SqlDbType.Int).Value = entityID;
      cmd.Parameters.Add("@EmployeeID", SqlDbType.Int).Value = employeeID;
      return System.Convert.ToInt32(agency.DatabaseProxy.ExecuteScalar(cmd)) > 0;
    }
  }
}
