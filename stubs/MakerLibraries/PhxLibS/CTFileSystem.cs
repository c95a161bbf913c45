// Stand-in for the maker's PhxLibS.CTFileSystem, the agency's T-File: each document is a TFDocument row of the
// agency's database and a file of the agency's file store, <FileStore>/TFile/<TFDocumentID>. The versions of a
// document share its VersionRefID; the newest is the one with the highest TFDocumentID.
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace PhxLibS
{
  public class CTFileSystem
  {
    private readonly CAgency agency;

    public CTFileSystem(CAgency agency)
    {
      this.agency = agency;
    }

    private string Folder => Path.Combine(agency.FileStore, "TFile");

    /// <summary>Creates the file store's folder of documents when it is missing.</summary>
    public void Initialize()
    {
      Directory.CreateDirectory(Folder);
    }

    /// <summary>The document of this TFDocumentID, or the newest version of this VersionRefID; null when there is none.</summary>
    public CTFDocument GetTFDocument(int id, bool byVersionRefId)
    {
      var cmd = new SqlCommand("SELECT TOP 1 TFDocumentID, ObjectTypeID, OwnerID, VersionRefID FROM TFDocument WHERE "
        + (byVersionRefId ? "VersionRefID" : "TFDocumentID") + " = @ID ORDER BY TFDocumentID DESC");
      cmd.Parameters.Add("@ID", SqlDbType.Int).Value = id;
      using (var reader = agency.DatabaseProxy.ExecuteReader(cmd))
      {
        if (!reader.Read())
        {
          return null;
        }
        return new CTFDocument
        {
          TFDocumentID = reader.GetInt32(0),
          ObjectTypeID = reader.IsDBNull(1) ? 0 : reader.GetInt32(1),
          OwnerID = reader.IsDBNull(2) ? 0 : reader.GetInt32(2),
          VersionRefID = reader.IsDBNull(3) ? 0 : reader.GetInt32(3)
        };
      }
    }

    /// <summary>The contents of the document (or of the newest version of this VersionRefID).</summary>
    public byte[] GetContents(int id, bool version)
    {
      var document = GetTFDocument(id, version);
      if (document == null)
      {
        throw new ArgumentException("No document " + id + " in the T-File");
      }
      return File.ReadAllBytes(Path.Combine(Folder, document.TFDocumentID.ToString()));
    }

    /// <summary>Locks the document for the employee; false when another employee holds its lock.</summary>
    public bool LockFile(int tfDocumentId, int employeeId)
    {
      var cmd = new SqlCommand("UPDATE TFDocument SET LockedByEmployeeID = @EmployeeID WHERE TFDocumentID = @TFDocumentID AND LockedByEmployeeID IS NULL; "
        + "SELECT LockedByEmployeeID FROM TFDocument WHERE TFDocumentID = @TFDocumentID");
      cmd.Parameters.Add("@EmployeeID", SqlDbType.Int).Value = employeeId;
      cmd.Parameters.Add("@TFDocumentID", SqlDbType.Int).Value = tfDocumentId;
      var lockedBy = agency.DatabaseProxy.ExecuteScalar(cmd);
      return lockedBy != null && !(lockedBy is DBNull) && Convert.ToInt32(lockedBy) == employeeId;
    }
  }
}
