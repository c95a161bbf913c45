// Stand-in for IIS, the back end's start: it opens every service that a .svc markup file names, through the factory
// that the markup names, at the base address of its config, and keeps them open.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;

namespace IisHost
{
  public static class Program
  {
    public static void Main()
    {
      var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ServicesFolder"]);
      Open(ConfigurationManager.AppSettings["BaseAddress"], folder);
      Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Opens the services whose classes the back end holds; the others are skipped.</summary>
    public static List<ServiceHost> Open(string baseAddress, string servicesFolder)
    {
      var assembly = typeof(PxeServices.Hosting.TorveRioHostFactory).Assembly;
      var hosts = new List<ServiceHost>();
      foreach (var file in Directory.GetFiles(servicesFolder, "*.svc").OrderBy(f => f))
      {
        var markup = File.ReadAllText(file);
        var serviceType = assembly.GetType(Regex.Match(markup, "Service=\"([^\"]+)\"").Groups[1].Value);
        var address = new Uri(baseAddress.TrimEnd('/') + "/" + Path.GetFileName(file));
        if (serviceType == null)
        {
          Console.WriteLine("Not built: " + address);
          continue;
        }
        var factory = Activator.CreateInstance(assembly.GetType(Regex.Match(markup, "Factory=\"([^\"]+)\"").Groups[1].Value));
        var create = factory.GetType().GetMethod("CreateServiceHost", BindingFlags.NonPublic | BindingFlags.Instance, null,
          new[] { typeof(Type), typeof(Uri[]) }, null);
        var host = (ServiceHost)create.Invoke(factory, new object[] { serviceType, new[] { address } });
        host.Open();
        hosts.Add(host);
        Console.WriteLine("Open: " + address);
      }
      return hosts;
    }
  }
}
