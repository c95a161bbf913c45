// Stand-in for the pxemain REST server that PXEPluginAPI calls: api/PXEPluginauth/Get signs a caller in and answers a
// token; each api/pxeplugin/* endpoint calls the matching operation of the back end's services, through IisHost with
// that caller's credentials, and answers the {"StatusCode":..,"Result":..} envelope. Paths and parameter names match
// without case; POST bodies are read as JSON.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PxeMain
{
  public partial class PxeMainServer
  {
    /// <summary>
    /// Each endpoint: its path, the service and operation that does its work, and the query parameters (or "body",
    /// or "body.member" of a POST) that give the operation's arguments in order.
    /// </summary>
    private static readonly string[] Endpoints =
    {
      "getentities Agency GetEntities",
      "getemployees Agency GetEmployees",
      "getemployeeid Agency GetEmployeeID username",
      "getprofiletypelist Agency GetProfileTypeList",
      "getprofilestatuslist Agency GetProfileStatusList",
      "getusercurrententity Agency GetUserCurrentEntity username",
      "setusercurrententity Agency SetUserCurrentEntity username entityid",
      "updatedocprintdate Agency UpdateDocPrintDate docid printdate",
      "gettemplate Agency GetTemplate entityid file",
      "getchecklepermissions Agency CheckLEPermissions uploadtype entityid employeeid username",
      "getmodifytemplate Agency ModifyTemplate entityid employeeid categoryid file docid username tempath fileextension",
      "getinsertinputfieldtag Agency InsertInputFieldTag entityid fieldtag",
      "getlefieldtagtype Agency GetLEFieldType templatetype",
      "getlefieldtags Agency GetLEFieldTags templatetype categorytype",
      "getleuniquedatafields Agency GetLEUniqueDataFields entityid",
      "getleinputfieldtags Agency GetLEInputFieldTags entityid showall",
      "getletemplatecategories Agency GetLETemplateCategories",
      "profilesearch Clients ProfileSearch entityid profileid profiletype",
      "emailsearch Clients EmailSearch entityid email",
      "getclientsummary Clients GetClientSummary entityid profileid",
      "createnewclient Clients CreateNewClient body",
      "createnewcontact Contacts CreateNewContact body",
      "createnewindividual Individuals CreateNewIndividual body relationship parentprofileid linktoprofile",
      "simplesearchextclient Clients SimpleSearchExt entityid searchkey",
      "simplesearchextprospect Clients SimpleProspectSearchExt entityid searchkey",
      "simplesearchextcontact Contacts SimpleSearchExt entityid searchkey",
      "simplesearchextindividual Individuals SimpleSearchExt entityid searchkey",
      "simplesearchpolicy Policies SimpleSearch entityid searchkey",
      "getclientsummarywithdoctree Clients GetClientSummaryWithDocTree entityid profileid",
      "getprospectsummarywithtree Clients GetProspectSummaryWithTree entityid profileid",
      "getclientaddresses Clients GetClientAddresses profileid",
      "clientimportcontacts Clients ImportContacts entityid searchkey",
      "contactimportcontacts Contacts ImportContacts entityid searchkey",
      "individualimportcontacts Individuals ImportContacts entityid searchkey",
      "getassociatedemailaddresses Clients GetAssociatedEmailAddresses entityid profileid",
      "getemployeeappointments Calendar GetEmployeeAppointments startdate enddate includedeleted",
      "insertnotewids Notes InsertNoteWIDs entityid profileid refid refidtype body.note body.employeeids",
      "getdocumentlist Documents GetDocumentList entityid profileid profiletype startdate enddate showhidden tfcategoryid",
      "getdocumentcontents Documents GetDocumentContents entityid itemid versionflag employeeid lockflag filefetchid sequence chunksize iscert",
    };

    private readonly string backEnd;

    private readonly ConcurrentDictionary<string, Caller> tokens = new ConcurrentDictionary<string, Caller>();

    /// <param name="backEnd">the base address of the back end's services (IisHost)</param>
    public PxeMainServer(string backEnd)
    {
      this.backEnd = backEnd.TrimEnd('/');
    }

    /// <summary>Answers a request to pxemain/api/...</summary>
    public string Handle(string method, string target, Dictionary<string, string> headers, string body)
    {
      var parts = target.Split(new[] { '?' }, 2);
      var path = parts[0].TrimEnd('/').Substring(parts[0].ToLowerInvariant().IndexOf("/api/") + 5).ToLowerInvariant();
      var query = (parts.Length > 1 ? parts[1] : "").Split('&').Where(p => p.Length > 0).Select(p => p.Split(new[] { '=' }, 2))
        .ToDictionary(p => Uri.UnescapeDataString(p[0]).ToLowerInvariant(), p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
      if (path == "pxepluginauth/get")
      {
        return JsonConvert.SerializeObject(SignIn(query["agencyname"] + "\\" + query["username"], query["password"]));
      }
      Caller caller;
      if (!headers.TryGetValue("xe-auth", out var token) || !tokens.TryGetValue(token, out caller))
      {
        return Envelope(HttpStatusCode.Unauthorized, null);
      }
      try
      {
        return Envelope(HttpStatusCode.OK, Answer(caller, path.Substring(path.IndexOf('/') + 1), query, body));
      }
      catch (Exception e)
      {
        return Envelope(HttpStatusCode.InternalServerError, e.Message);
      }
    }

    /// <summary>Checks the credentials with the back end; answers a new token, or an empty one when they are wrong.</summary>
    private string SignIn(string fullUserName, string password)
    {
      var caller = new Caller { FullUserName = fullUserName, Password = password };
      try
      {
        Call(caller, "Agency", "GetEmployeeID", fullUserName.Split('\\')[1]);
      }
      catch (FaultException)
      {
        return "";
      }
      var token = Guid.NewGuid().ToString("N");
      tokens[token] = caller;
      return token;
    }

    private object Answer(Caller caller, string op, Dictionary<string, string> query, string body)
    {
      var endpoint = Endpoints.Select(e => e.Split(' ')).FirstOrDefault(e => e[0] == op);
      if (endpoint == null)
      {
        return AnswerOwn(caller, op, query, body);
      }
      var method = Contract(endpoint[1]).GetMethod(endpoint[2]);
      var json = body.Length > 0 ? JObject.Parse(body) : null;
      var args = method.GetParameters().Select((p, i) => Argument(endpoint[i + 3], p.ParameterType, query, json, body)).ToArray();
      return Call(caller, endpoint[1], endpoint[2], args);
    }

    private static object Argument(string name, Type type, Dictionary<string, string> query, JObject json, string body)
    {
      if (name == "body")
      {
        return JsonConvert.DeserializeObject(body, type);
      }
      if (name.StartsWith("body."))
      {
        return json.GetValue(name.Substring(5), StringComparison.OrdinalIgnoreCase)?.ToObject(type);
      }
      if (!query.TryGetValue(name, out var text) || text.Length == 0)
      {
        return type.IsValueType ? Activator.CreateInstance(type) : type == typeof(string) ? text : null;
      }
      return type == typeof(DateTime) ? DateTime.Parse(text) : Convert.ChangeType(text, type);
    }

    /// <summary>Calls an operation of a service of the back end as the caller.</summary>
    private object Call(Caller caller, string service, string operation, params object[] args)
    {
      var contract = Contract(service);
      return caller.Call(backEnd + "/" + service + ".svc", contract, channel =>
      {
        try
        {
          return contract.GetMethod(operation).Invoke(channel, args);
        }
        catch (TargetInvocationException e)
        {
          ExceptionDispatchInfo.Capture(e.InnerException).Throw();
          throw;
        }
      });
    }

    /// <summary>The back end's service contracts, by name.</summary>
    private static readonly Dictionary<string, Type> Contracts = typeof(PxeServices.Hosting.TorveRioHostFactory).Assembly.GetTypes()
      .Where(t => t.IsInterface).ToDictionary(t => t.Name);

    private static Type Contract(string service) => Contracts["I" + service];

    private static string Envelope(HttpStatusCode status, object result) =>
      JsonConvert.SerializeObject(new { StatusCode = (int)status, Result = result });
  }
}
