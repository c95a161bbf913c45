// Stand-in for the VSTO runtime's Word factory (Microsoft.Office.Tools.Word.ApplicationFactory): it makes the add-in's
// task pane and smart tag collections and holds the ribbon factory.
using System;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Word
{
  public class ApplicationFactory : Factory
  {
    private readonly RibbonFactory ribbonFactory = new RibbonFactory();

    public RibbonFactory GetRibbonFactory() => ribbonFactory;

    /// <summary>The add-in's task panes (the collection made last), which Word shows beside their windows.</summary>
    public CustomTaskPaneCollection TaskPanes { get; private set; }

    public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, object hostItemProvider,
      string primaryCookie, string identifier, object containerComponent) => TaskPanes = new CustomTaskPaneCollection();

    public SmartTagCollection CreateSmartTagCollection(IServiceProvider serviceProvider, object hostItemProvider,
      string primaryCookie, string identifier, object containerComponent) => new SmartTagCollection();
  }
}
