using System;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using PXEPluginClient;
using Xunit;

namespace Backend.Tests
{
  public class PxeMainTests
  {
    private static readonly int Port = new Uri((string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\VELTEVIK\TorveRio\Install\", "WebServiceAddress", "")).Port;

    [Fact]
    public void ConnectSignsInWithTheRightPasswordOnly()
    {
      BackEnd.CreateAgency("plugin");
      var server = PxeMain.Program.Start(Port, BackEnd.BaseAddress, new X509Certificate2("/etc/pxemain/pxemain.pfx", "pxemain"));
      try
      {
        var api = new PXEPluginAPI();
        Assert.False(api.Connect(@"plugin\ann", "wrong"));
        Assert.True(api.Connect(@"plugin\ann", BackEnd.Password));
        Assert.Equal(12, api.GetEmployeeID("bob"));
      }
      finally
      {
        server.Stop();
      }
    }
  }
}
