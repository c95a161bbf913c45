// Stand-in for the VSTO runtime's ribbon (Microsoft.Office.Tools.Ribbon): ribbons with their tabs, groups and buttons,
// made through the factory, which keeps the ribbons it loaded; buttons raise Click; IRibbonUI keeps the active tab.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
  public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

  public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

  public class RibbonControlEventArgs
  {
  }

  public class RibbonUIEventArgs
  {
    public RibbonUIEventArgs(IRibbonUI ribbonUI)
    {
      RibbonUI = ribbonUI;
    }

    public IRibbonUI RibbonUI { get; }
  }

  public class RibbonFactory
  {
    /// <summary>The ribbons made with this factory, in order.</summary>
    public List<RibbonBase> Ribbons { get; } = new List<RibbonBase>();

    public RibbonTab CreateRibbonTab() => new RibbonTab();

    public RibbonGroup CreateRibbonGroup() => new RibbonGroup();

    public RibbonButton CreateRibbonButton() => new RibbonButton();
  }

  public class RibbonUI : IRibbonUI
  {
    public string ActiveTab { get; private set; }

    /// <summary>
    /// Office's ActivateTab switches the ribbon to that tab; here it only records the ID.
    /// </summary>
    public void ActivateTab(string ControlID) => ActiveTab = ControlID;
  }

  public abstract class RibbonBase : Component
  {
    protected RibbonBase(RibbonFactory factory)
    {
      Factory = factory;
      factory.Ribbons.Add(this);
    }

    public RibbonFactory Factory { get; }

    public string Name { get; set; }

    public string RibbonType { get; set; }

    public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

    public IRibbonUI RibbonUI { get; private set; }

    public event RibbonUIEventHandler Load;

    /// <summary>
    /// Does nothing here, unlike VSTO, which suspends the ribbon's layout.
    /// </summary>
    public void SuspendLayout()
    {
    }

    public void ResumeLayout(bool performLayout)
    {
    }

    /// <summary>
    /// Office raises Load itself when it loads the ribbon; here the caller must call RaiseLoad, and
    /// RibbonUI stays null until then.
    /// </summary>
    internal void RaiseLoad()
    {
      RibbonUI = new RibbonUI();
      Load?.Invoke(this, new RibbonUIEventArgs(RibbonUI));
    }
  }

  public class RibbonControl
  {
    public string Name { get; set; }

    public string Label { get; set; }

    public bool Visible { get; set; } = true;

    public void SuspendLayout()
    {
    }

    public void ResumeLayout(bool performLayout)
    {
    }

    public void PerformLayout()
    {
    }
  }

  public class RibbonTab : RibbonControl
  {
    public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
  }

  public class RibbonGroup : RibbonControl
  {
    public List<RibbonControl> Items { get; } = new List<RibbonControl>();
  }

  public class RibbonButton : RibbonControl
  {
    public event RibbonControlEventHandler Click;

    public void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs());
  }

  public abstract class RibbonCollectionBase
  {
    private readonly RibbonFactory factory;

    protected RibbonCollectionBase(RibbonFactory factory)
    {
      this.factory = factory;
    }

    protected T GetRibbon<T>() where T : RibbonBase => factory.Ribbons.OfType<T>().FirstOrDefault();
  }
}
