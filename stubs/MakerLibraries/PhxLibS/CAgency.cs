// Stand-in for the maker's PhxLibS.CAgency: an agency as its PHXSYS record describes it, with its own database (a
// schema of the server in CServerSettings), the system database, its licence and its file store.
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

    /// <summary>
    /// The full path of a folder or file given relative to the agency's file store, in Windows form ("Templates\001\").
    /// </summary>
    public string ResolvePath(string relative)
    {
      return Path.Combine(FileStore, relative.Replace('\\', Path.DirectorySeparatorChar));
    }
  }

  /// <summary>The agency's licence.</summary>
  public class CLicense
  {
    public string AgencyID { get; set; }
  }
}
