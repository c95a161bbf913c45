// Stand-in for the VSTO runtime's add-in types (Microsoft.Office.Tools) that the add-in calls: AddInBase (started
// through IEntryPoint as the runtime does), the custom task panes, the smart tags and the cached data host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Tools
{
  public class Factory
  {
  }

  /// <summary>The runtime's store of an add-in's cached data; this runtime caches nothing, so DataHost is null.</summary>
  public interface ICachedDataHost
  {
    bool IsCacheInitialized { get; }
    void FillCachedData(object component);
    void StartCaching(object component, string memberName);
    void StopCaching(object component, string memberName);
    bool IsCached(object component, string memberName);
    bool NeedsFill(object component, string memberName);
  }

  public abstract class AddInBase : IEntryPoint
  {
    private readonly Factory factory;
    private IServiceProvider services;

    protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
    {
      this.factory = factory;
      services = serviceProvider;
    }

    public event EventHandler Startup;

    public event EventHandler Shutdown;

    protected ICachedDataHost DataHost => null;

    /// <summary>The host's object of this type (Word's Application), from the runtime's service provider.</summary>
    protected T GetHostItem<T>(Type type, string primaryCookie) => (T)services.GetService(type);

    protected virtual void Initialize()
    {
    }

    protected virtual void InitializeDataBindings()
    {
    }

    protected virtual void FinishInitialization()
    {
    }

    protected void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);

    protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);

    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }

    void IEntryPoint.Initialize(IServiceProvider hostContext)
    {
      services = hostContext ?? services;
      Initialize();
    }

    void IEntryPoint.InitializeDataBindings() => InitializeDataBindings();

    /// <summary>Creates the add-in's ribbons (each RibbonBase class of its assembly) and raises their Load.</summary>
    void IEntryPoint.CreateRibbons()
    {
      foreach (var type in GetType().Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(RibbonBase)) && !t.IsAbstract))
      {
        ((RibbonBase)Activator.CreateInstance(type)).RaiseLoad();
      }
    }

    void IEntryPoint.FinishInitialization() => FinishInitialization();

    void IEntryPoint.OnShutdown() => OnShutdown();
  }

  public class CustomTaskPane
  {
    private readonly object window;

    internal CustomTaskPane(UserControl control, string title, object window)
    {
      Control = control;
      Title = title;
      this.window = window;
    }

    public UserControl Control { get; }

    public string Title { get; }

    public int Width { get; set; } = 200;

    public bool Visible { get; set; }

    /// <summary>The document window the pane belongs to; null once that window has closed.</summary>
    public object Window => (window as Interop.Word.Window)?.Closed == true ? null : window;
  }

  public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>, IDisposable
  {
    private readonly List<CustomTaskPane> list = new List<CustomTaskPane>();

    public int Count => list.Count;

    public CustomTaskPane this[int index] => list[index];

    public CustomTaskPane Add(UserControl control, string title, object window)
    {
      var pane = new CustomTaskPane(control, title, window);
      list.Add(pane);
      return pane;
    }

    public void Remove(CustomTaskPane customTaskPane) => list.Remove(customTaskPane);

    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }

    public void Dispose() => list.Clear();

    public IEnumerator<CustomTaskPane> GetEnumerator() => list.ToList().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public class SmartTagCollection : IDisposable
  {
    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }

    public void Dispose()
    {
    }
  }
}
