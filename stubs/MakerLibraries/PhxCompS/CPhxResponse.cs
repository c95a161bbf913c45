// Stand-in for the maker's PhxCompS.CPhxResponse, the legacy engine's answer to a request. A request is UTF-8 text:
// its first line names an object of the dispatcher, the rest is the object's data. The object answers
// "OK <server name>" and the data on the next line; a request for an object the engine lacks is answered
// "ERROR Unknown object: <name>".
using System.Diagnostics;
using System.Text;

namespace PhxCompS
{
  public class CPhxResponse
  {
    private readonly byte[] request;

    public CPhxResponse(byte[] request, CPHXValidation validator)
    {
      this.request = request;
    }

    public string ServerName { get; set; }

    public bool LogStatistics { get; set; }

    public string RemoteIP { get; set; }

    public byte[] GetPhxResponseData(CPhxDispatcher dispatcher)
    {
      var parts = Encoding.UTF8.GetString(request).Split(new[] { '\n' }, 2);
      var data = parts.Length > 1 ? parts[1] : "";
      var answer = dispatcher.HasObject(parts[0]) ? "OK " + ServerName + "\n" + data : "ERROR Unknown object: " + parts[0];
      if (LogStatistics && dispatcher.EnableNetworkStatistics)
      {
        Trace.WriteLine($"Legacy request from {RemoteIP}: {parts[0]}, {request.Length} bytes in, {answer.Length} out");
      }
      return Encoding.UTF8.GetBytes(answer);
    }
  }
}
