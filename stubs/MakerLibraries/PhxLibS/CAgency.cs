// Stand-in for the maker's PhxLibS.CAgency: an agency as its PHXSYS record describes it, with its own database (a
// schema of the server in CServerSettings), the system database and its licence.
using System.IO;
using SISNetUtilities;

namespace PhxLibS
{
  public class CAgency
  {
    public CAgency(int id, string databaseName, string fileStore, CLicense license)
    {
      ID = id;
      FileStore = fileStore;
      License = license;
      DatabaseProxy = CDBSecure.GetSecuredDatabase(CServerSettings.DatabaseServer, databaseName);
      SysDatabaseProxy = CDBSecure.GetSecuredDatabase(CServerSettings.DatabaseServer, "PHXSYS");
    }

    public int ID { get; }

    public string FileStore { get; }

    public CLicense License { get; }

    public CDatabase DatabaseProxy { get; }

    public CDatabase SysDatabaseProxy { get; }

    /// <summary>The agency's documents.</summary>
    public CTFileSystem TFileSystem => new CTFileSystem(this);

    /// <summary>The path of a folder or file of the agency's file store.</summary>
    public string ResolvePath(string relative) => Path.Combine(FileStore, relative);
  }

  /// <summary>The agency's licence.</summary>
  public class CLicense
  {
    public string AgencyID { get; set; }
  }
}
