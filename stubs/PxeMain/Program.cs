// Stand-in for the pxemain REST server: its start. Settings in PxeMain.exe.config (appSettings): Port, BackEndAddress
// (IisHost's base address), Certificate and CertificatePassword (made by setup.sh), DatabaseServer.
using System;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace PxeMain
{
  public static class Program
  {
    public static void Main()
    {
      var settings = ConfigurationManager.AppSettings;
      Start(int.Parse(settings["Port"]), settings["BackEndAddress"], new X509Certificate2(settings["Certificate"], settings["CertificatePassword"]));
      Console.WriteLine("pxemain stand-in: https://127.0.0.1:" + settings["Port"] + "/pxemain/");
      Thread.Sleep(Timeout.Infinite);
    }

    public static HttpsServer Start(int port, string backEndAddress, X509Certificate2 certificate)
    {
      return new HttpsServer(port, certificate, new PxeMainServer(backEndAddress).Handle);
    }
  }
}
