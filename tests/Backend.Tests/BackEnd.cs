using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using PxeMain;
using PhxLibS;
using SISNetUtilities;

namespace Backend.Tests
{
  /// <summary>
  /// The back end, started once through IisHost on the test server, and a WCF client of its services.
  /// </summary>
  public static class BackEnd
  {
    public const string Password = "s3cret";

    public static readonly string BaseAddress;

    static BackEnd()
    {
      TestDatabase.Create("phxsys");
      CServerSettings.DatabaseServer = TestDatabase.Server;
      CServerSettings.ServerFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server");
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      BaseAddress = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/PxeServices";
      listener.Stop();
      IisHost.Program.Open(BaseAddress, Path.Combine(TestDatabase.Root, "003_PxeServicesInsurancePolicyXSet", "Services"));
    }

    /// <summary>
    /// Creates an agency of this name in its own schema, with the employees "ann" and "bob" who sign in with Password.
    /// </summary>
    public static CDatabase CreateAgency(string name, int seats = 10)
    {
      TestDatabase.Create(name);
      DBSys.Execute($@"DELETE FROM Agency WHERE AgencyName = '{name}';
        INSERT INTO Agency (AgencyName, DatabaseName, FileStore, LicenseAgencyID, LicenseSeats)
        VALUES ('{name}', '{name}', '{Path.Combine(Path.GetTempPath(), name)}', 'L-{name}', {seats})");
      var database = CDBSecure.GetSecuredDatabase(TestDatabase.Server, name);
      var hash = new CEncoding().MD5HashString(Password + "<password-salt>" + "L-" + name);
      database.Execute($@"INSERT INTO Profile (ProfileID, EntityID, LogonUID, FName, LName) VALUES (1, 1, 'ann', 'Ann', 'Archer'), (2, 1, 'bob', 'Bob', 'Baker');
        INSERT INTO Employee (EmployeeID, ProfileID, Password) VALUES (11, 1, '{hash}'), (12, 2, '{hash}');
        SELECT setval(pg_get_serial_sequence('profile', 'profileid'), 1000)");
      return database;
    }

    /// <summary>
    /// Starts the pxemain stand-in, with the certificate of its setup.sh, on the port of the address that setup.sh gives
    /// the plug-in client.
    /// </summary>
    public static HttpsServer StartPxeMain()
    {
      var address = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\VELTEVIK\TorveRio\Install\", "WebServiceAddress", "");
      return PxeMain.Program.Start(new Uri(address).Port, BaseAddress, new X509Certificate2("/etc/pxemain/pxemain.pfx", "pxemain"));
    }

    public static CDatabase DBSys => CDBSecure.GetSecuredDatabase(TestDatabase.Server, "PHXSYS");

    /// <summary>The PxeSessionId header of the last reply.</summary>
    public static string SessionKey { get; private set; }

    private static readonly Dictionary<string, Caller> Callers = new Dictionary<string, Caller>();

    /// <summary>
    /// Calls an operation of a service as agency\user with the password, from this machine, in the session given or
    /// else in the caller's last session.
    /// </summary>
    public static TResult Call<TContract, TResult>(string service, string fullUserName, Func<TContract, TResult> call,
      string password = Password, string sessionKey = null)
    {
      var key = fullUserName + ":" + password;
      if (sessionKey != null || !Callers.TryGetValue(key, out var caller))
      {
        Callers[key] = caller = new Caller { FullUserName = fullUserName, Password = password, SessionKey = sessionKey };
      }
      try
      {
        return (TResult)caller.Call(BaseAddress + "/" + service + ".svc", typeof(TContract), c => call((TContract)c));
      }
      finally
      {
        SessionKey = caller.SessionKey;
      }
    }

    public static void Call<TContract>(string service, string fullUserName, Action<TContract> call, string password = Password, string sessionKey = null)
    {
      Call<TContract, bool>(service, fullUserName, c => { call(c); return true; }, password, sessionKey);
    }
  
  }
}
