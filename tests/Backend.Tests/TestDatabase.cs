using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using SISNetUtilities;

namespace Backend.Tests
{
  /// <summary>
  /// The PostgreSQL server that psql's PG* variables name; each test class creates its own agency schema there.
  /// </summary>
  public static class TestDatabase
  {
    public static readonly string Root = FindRoot();

    public static string Server =>
      $"Host={Env("PGHOST", "127.0.0.1")};Port={Env("PGPORT", "5432")};Username={Env("PGUSER", "postgres")};Database={Env("PGDATABASE", "postgres")}";

    /// <summary>Creates phxsys and the named agency schemas from 003's Database folder.</summary>
    public static void Create(params string[] schemas)
    {
      var script = Path.Combine(Root, "003_PxeServicesInsurancePolicyXSet", "Database", "create.sh");
      var process = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\" " + string.Join(" ", schemas))
        { UseShellExecute = false, RedirectStandardError = true });
      var error = process.StandardError.ReadToEnd();
      process.WaitForExit();
      if (process.ExitCode != 0)
      {
        throw new InvalidOperationException("create.sh failed: " + error);
      }
    }

    public static void Execute(this CDatabase database, string sql) => database.ExecuteNonQuery(new SqlCommand(sql));

    public static object Scalar(this CDatabase database, string sql) => database.ExecuteScalar(new SqlCommand(sql));

    private static string Env(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;

    private static string FindRoot()
    {
      var dir = AppDomain.CurrentDomain.BaseDirectory;
      while (!File.Exists(Path.Combine(dir, "Backend.sln")))
      {
        dir = Path.GetDirectoryName(dir);
      }
      return dir;
    }
  }
}
