using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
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
        INSERT INTO Employee (EmployeeID, ProfileID, Password) VALUES (11, 1, '{hash}'), (12, 2, '{hash}')");
      return database;
    }

    public static CDatabase DBSys => CDBSecure.GetSecuredDatabase(TestDatabase.Server, "PHXSYS");

    /// <summary>The PxeSessionId header of the last reply.</summary>
    public static string SessionKey { get; private set; }

    /// <summary>
    /// Calls an operation of a service as agency\user with the password, from this machine, in the session given.
    /// </summary>
    public static TResult Call<TContract, TResult>(string service, string fullUserName, Func<TContract, TResult> call,
      string password = Password, string sessionKey = null)
    {
      var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
      binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
      var factory = new ChannelFactory<TContract>(binding, new EndpointAddress(BaseAddress + "/" + service + ".svc"));
      var caller = new Caller { FullUserName = fullUserName, Password = password, SessionKey = sessionKey };
      factory.Endpoint.Behaviors.Add(caller);
      var channel = factory.CreateChannel();
      try
      {
        return call(channel);
      }
      finally
      {
        SessionKey = caller.SessionKey;
        ((IClientChannel)channel).Abort();
      }
    }

    public static void Call<TContract>(string service, string fullUserName, Action<TContract> call, string password = Password, string sessionKey = null)
    {
      Call<TContract, bool>(service, fullUserName, c => { call(c); return true; }, password, sessionKey);
    }
  
  }

  /// <summary>
  /// Sends the caller's credentials, machine name and session with each request, and keeps the session of the reply.
  /// </summary>
  public class Caller : IEndpointBehavior, IClientMessageInspector
  {
    public string FullUserName, Password, SessionKey;

    public object BeforeSendRequest(ref Message request, IClientChannel channel)
    {
      var http = new HttpRequestMessageProperty();
      if (FullUserName != null)
      {
        http.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(FullUserName + ":" + Password));
      }
      request.Properties[HttpRequestMessageProperty.Name] = http;
      request.Headers.Add(MessageHeader.CreateHeader("MachineName", "http://TorveRio.com", Environment.MachineName));
      if (SessionKey != null)
      {
        request.Headers.Add(MessageHeader.CreateHeader("PxeSessionId", "http://TorveRio.com", SessionKey));
      }
      return null;
    }

    public void AfterReceiveReply(ref Message reply, object correlationState)
    {
      var index = reply.Headers.FindHeader("PxeSessionId", "http://TorveRio.com");
      SessionKey = index < 0 ? null : reply.Headers.GetHeader<string>(index);
    }

    public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) => clientRuntime.MessageInspectors.Add(this);
    public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
    public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
    public void Validate(ServiceEndpoint endpoint) { }
  }
}
