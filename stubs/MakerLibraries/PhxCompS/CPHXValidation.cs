// Stand-in for the maker's PhxCompS.CPHXValidation, the legacy engine's link to its server: the database server it
// opens (a PostgreSQL connection string here) and that server's name, which answers carry.
using Npgsql;

namespace PhxCompS
{
  public class CPHXValidation
  {
    public string ServerDirectory { get; set; }

    public bool StaMode { get; set; }

    public string ServerName { get; private set; }

    public void Open(string server, int timeout)
    {
      ServerName = new NpgsqlConnectionStringBuilder(server).Host;
    }
  }
}
