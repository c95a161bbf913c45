// Stand-in for Office's shared types (Microsoft.Office.Core) that the add-in calls: a document's custom properties and
// the ribbon's IRibbonUI.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
  public enum MsoDocProperties { msoPropertyTypeNumber = 1, msoPropertyTypeBoolean = 2, msoPropertyTypeString = 4 }

  public interface IRibbonUI
  {
    void ActivateTab(string ControlID);
  }

  public class DocumentProperties : IEnumerable
  {
    private readonly List<DocumentProperty> list = new List<DocumentProperty>();

    /// <summary>
    /// Matches by name only and throws when none matches; Office also takes a one-based number.
    /// </summary>
    public DocumentProperty this[object Index] => list.First(p => p.Name == (string)Index);

    /// <summary>
    /// LinkToContent and LinkSource are ignored.
    /// </summary>
    public DocumentProperty Add(string Name, bool LinkToContent, MsoDocProperties Type, object Value, object LinkSource = null)
    {
      var property = new DocumentProperty(list) { Name = Name, Type = Type, Value = Value };
      list.Add(property);
      return property;
    }

    public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
  }

  public class DocumentProperty
  {
    private readonly List<DocumentProperty> parent;

    internal DocumentProperty(List<DocumentProperty> parent)
    {
      this.parent = parent;
    }

    public string Name { get; set; }

    public MsoDocProperties Type { get; set; }

    public object Value { get; set; }

    public void Delete() => parent.Remove(this);
  }
}
