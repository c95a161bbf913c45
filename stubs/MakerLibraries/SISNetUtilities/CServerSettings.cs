// Stand-in for the maker's SISNetUtilities.CServerSettings: the server's settings, from the appSettings of the start
// program's config file (DatabaseServer: the PostgreSQL connection string; ServerFolder: the server's folder, relative
// to the program's folder).
using System;
using System.Configuration;
using System.IO;

namespace SISNetUtilities
{
  public static class CServerSettings
  {
    public static string DatabaseServer { get; set; } = ConfigurationManager.AppSettings["DatabaseServer"];

    public static string ServerFolder { get; set; } =
      Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ServerFolder"] ?? "");
  }
}
