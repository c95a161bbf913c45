// Stand-in for the VSTO runtime's entry points (Microsoft.VisualStudio.Tools.Applications.Runtime): the attribute on
// the add-in's class and IEntryPoint, through which the runtime (here stubs/WordHost) starts and stops an add-in.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class StartupObjectAttribute : Attribute
  {
    public StartupObjectAttribute(int index)
    {
    }
  }

  /// <summary>
  /// The runtime's order: the add-in's constructor (with the factory), Initialize, InitializeDataBindings, CreateRibbons
  /// (Word asks for the add-in's ribbons and loads them), FinishInitialization (Startup), and at the end OnShutdown.
  /// </summary>
  public interface IEntryPoint
  {
    void Initialize(IServiceProvider hostContext);
    void InitializeDataBindings();
    void CreateRibbons();
    void FinishInitialization();
    void OnShutdown();
  }
}
