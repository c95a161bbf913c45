// Part of the pxemain stand-in: a small HTTPS/1.1 server on 127.0.0.1 (TcpListener and SslStream with the
// certificate that setup.sh makes), one request a connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace PxeMain
{
  public class HttpsServer
  {
    /// <summary>Answers a request (method, path and query, headers, body) with a JSON body.</summary>
    public delegate string Handler(string method, string target, Dictionary<string, string> headers, string body);

    private readonly TcpListener listener;

    public HttpsServer(int port, X509Certificate2 certificate, Handler handler)
    {
      listener = new TcpListener(IPAddress.Loopback, port);
      listener.Start();
      new Thread(() =>
      {
        while (true)
        {
          TcpClient client;
          try
          {
            client = listener.AcceptTcpClient();
          }
          catch (SocketException)
          {
            return;
          }
          new Thread(() => Serve(client, certificate, handler)) { IsBackground = true }.Start();
        }
      }) { IsBackground = true }.Start();
    }

    public void Stop() => listener.Stop();

    private static void Serve(TcpClient client, X509Certificate2 certificate, Handler handler)
    {
      using (client)
      using (var stream = new SslStream(client.GetStream()))
      {
        try
        {
          stream.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
          var request = ReadLine(stream).Split(' ');
          var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
          for (var line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
          {
            var colon = line.IndexOf(':');
            headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
          }
          var body = new byte[headers.TryGetValue("Content-Length", out var length) ? int.Parse(length) : 0];
          for (int read = 0; read < body.Length; )
          {
            read += stream.Read(body, read, body.Length - read);
          }
          var answer = Encoding.UTF8.GetBytes(handler(request[0], request[1], headers, Encoding.UTF8.GetString(body)));
          var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
            + answer.Length + "\r\nConnection: close\r\n\r\n");
          stream.Write(head, 0, head.Length);
          stream.Write(answer, 0, answer.Length);
          stream.Flush();
        }
        catch (Exception e)
        {
          Console.WriteLine("Connection dropped: " + e.Message);
        }
      }
    }

    private static string ReadLine(Stream stream)
    {
      var line = new StringBuilder();
      for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
      {
        line.Append((char)b);
      }
      return line.ToString().TrimEnd('\r');
    }
  }
}
