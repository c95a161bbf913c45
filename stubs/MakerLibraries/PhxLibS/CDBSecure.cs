// Stand-in for the maker's PhxLibS.CDBSecure: opens the named database, which is a schema of the PostgreSQL server.
using SISNetUtilities;

namespace PhxLibS
{
  public static class CDBSecure
  {
    public static CDatabase GetSecuredDatabase(string server, string databaseName) => new CDatabase(server, databaseName);
  }
}
