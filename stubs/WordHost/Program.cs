// Stand-in for Word with the VSTO runtime: the Word add-in's start. It writes the desktop install's settings (App.config)
// to the registry, opens the file given (or a new document), starts the add-in as the VSTO runtime does and shows
// Word's window (WordWindow). Run it with TEMP set, under MONO_IOMAP=all, on a display (xvfb-run -a).
using System;
using System.ComponentModel.Design;
using System.Configuration;
using Microsoft.Office.Tools.Word;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Win32;
using TorveRio.WordPlugin;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
  public static class Program
  {
    [STAThread]
    public static void Main(string[] args)
    {
      var settings = ConfigurationManager.AppSettings;
      using (var install = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\VELTEVIK\TorveRio\Install"))
      {
        install.SetValue("Path", settings["Path"] == "" ? AppDomain.CurrentDomain.BaseDirectory : settings["Path"]);
        install.SetValue("AgencyName", settings["AgencyName"]);
        install.Flush(); // Mono keeps a key per spelling of its path: the add-in's spelling reads the file
      }
      var app = new Word.Application();
      if (args.Length > 0)
      {
        app.Documents.Open(args[0]);
      }
      else
      {
        app.Documents.Add();
      }
      var factory = new ApplicationFactory();
      var addIn = Start(app, factory);
      System.Windows.Forms.Application.Run(new WordWindow(app, addIn, factory));
    }

    /// <summary>
    /// Starts the add-in as the VSTO runtime does: its constructor with the factory, Initialize, InitializeDataBindings,
    /// the ribbons (made and loaded), FinishInitialization (its Startup: the sign-in).
    /// </summary>
    public static ThisAddIn Start(Word.Application app, ApplicationFactory factory)
    {
      var services = new ServiceContainer();
      services.AddService(typeof(Word.Application), app);
      var addIn = new ThisAddIn(factory, services);
      IEntryPoint entryPoint = addIn;
      entryPoint.Initialize(services);
      entryPoint.InitializeDataBindings();
      entryPoint.CreateRibbons();
      entryPoint.FinishInitialization();
      return addIn;
    }
  }
}
