// Stand-in for Word's object model (Microsoft.Office.Interop.Word) with the members the add-in calls: documents that
// hold their text and custom properties, saved to and opened from a file; Find over the text; the selection; the
// application's events, raised by the documents' own New, Open, Save, Print and Close.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Core = Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
  public delegate void ApplicationEvents4_DocumentChangeEventHandler();
  public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);
  public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);
  public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
  public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);
  public delegate void ApplicationEvents4_DocumentBeforePrintEventHandler(Document Doc, ref bool Cancel);
  public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);

  public enum WdSaveFormat { wdFormatRTF = 6, wdFormatDocumentDefault = 16 }

  public enum WdSelectionType { wdNoSelection = 0, wdSelectionIP = 1, wdSelectionNormal = 2 }

  public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }

  public class Application
  {
    public Application()
    {
      Documents = new Documents(this);
    }

    public Documents Documents { get; }

    /// <summary>
    /// When no document is open, this gives null here, where Word's ActiveDocument and ActiveWindow
    /// throw a COMException.
    /// </summary>
    public Document ActiveDocument { get; internal set; }

    public Window ActiveWindow => ActiveDocument?.ActiveWindow;

    public Selection Selection => ActiveWindow?.Selection;

    public Options Options { get; } = new Options();

    public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
    public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
    public event ApplicationEvents4_NewDocumentEventHandler NewDocument;
    public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
    public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
    public event ApplicationEvents4_DocumentBeforePrintEventHandler DocumentBeforePrint;
    public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;

    /// <summary>Raised by Quit: Word's window (the host) closes once the current event is over.</summary>
    public event Action Quitting;

    /// <summary>
    /// The arguments are ignored and no document closes, where Word's Quit first closes each open
    /// document.
    /// </summary>
    public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null) => Quitting?.Invoke();

    internal void Activate(Document doc)
    {
      ActiveDocument = doc;
      DocumentChange?.Invoke();
      if (doc != null)
      {
        WindowActivate?.Invoke(doc, doc.ActiveWindow);
      }
    }

    internal void RaiseNew(Document doc) => NewDocument?.Invoke(doc);

    internal void RaiseOpen(Document doc) => DocumentOpen?.Invoke(doc);

    internal bool RaiseBeforeClose(Document doc)
    {
      var cancel = false;
      DocumentBeforeClose?.Invoke(doc, ref cancel);
      return !cancel;
    }

    internal bool RaiseBeforeSave(Document doc)
    {
      // A SaveAsUI that a handler sets to true is ignored here, where Word would then show its
      // Save As dialog.
      bool saveAsUI = false, cancel = false;
      DocumentBeforeSave?.Invoke(doc, ref saveAsUI, ref cancel);
      return !cancel;
    }

    internal bool RaiseBeforePrint(Document doc)
    {
      var cancel = false;
      DocumentBeforePrint?.Invoke(doc, ref cancel);
      return !cancel;
    }
  }

  public class Documents : IEnumerable<Document>
  {
    private readonly List<Document> list = new List<Document>();
    private int count;

    internal Documents(Application application)
    {
      Application = application;
    }

    public Application Application { get; }

    public int Count => list.Count;

    /// <summary>A new, empty document ("Document1", "Document2" ...), made the active one.</summary>
    public Document Add(object Template = null)
    {
      // Template is ignored, so the new document is always empty, where Word bases it on that
      // template.
      var doc = new Document(Application, "Document" + ++count);
      list.Add(doc);
      Application.Activate(doc);
      Application.RaiseNew(doc);
      return doc;
    }

    /// <summary>Opens a file that SaveAs2 wrote (its text and properties), or any other file as plain text.</summary>
    public Document Open(object FileName)
    {
      var path = (string)FileName;
      var doc = new Document(Application, path);
      var content = File.ReadAllText(path);
      try
      {
        var xml = XElement.Parse(content);
        doc.Text = (string)xml.Element("text");
        foreach (var p in xml.Elements("property"))
        {
          var type = (Core.MsoDocProperties)(int)p.Attribute("type");
          doc.Properties.Add((string)p.Attribute("name"), false, type, type == Core.MsoDocProperties.msoPropertyTypeBoolean ? (bool)p
            : type == Core.MsoDocProperties.msoPropertyTypeNumber ? (object)(int)p : (string)p);
        }
      }
      catch (System.Xml.XmlException)
      {
        doc.Text = content;
      }
      doc.Saved = true;
      list.Add(doc);
      Application.Activate(doc);
      Application.RaiseOpen(doc);
      return doc;
    }

    internal void Remove(Document doc)
    {
      list.Remove(doc);
      Application.Activate(list.LastOrDefault());
    }

    public IEnumerator<Document> GetEnumerator() => list.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
  }

  public class Document
  {
    private string text = "";

    internal Document(Application application, string fullName)
    {
      Application = application;
      SetName(fullName);
      ActiveWindow = new Window(this);
    }

    public Application Application { get; }

    /// <summary>The document's text (the stand-in keeps plain text).</summary>
    public string Text
    {
      get => text;
      set
      {
        text = value ?? "";
        Saved = false;
        ActiveWindow?.Selection.Clamp();
      }
    }

    public string FullName { get; private set; }

    public string Name { get; private set; }

    public bool Saved { get; set; } = true;

    public Window ActiveWindow { get; }

    public Range Content => new Range(this);

    internal Core.DocumentProperties Properties { get; } = new Core.DocumentProperties();

    public object CustomDocumentProperties => Properties;

    public void Activate() => Application.Activate(this);

    /// <summary>Writes the text and the custom properties to the file (one format whatever FileFormat says).</summary>
    public void SaveAs2(object FileName, object FileFormat = null)
    {
      if (!Application.RaiseBeforeSave(this))
      {
        return;
      }
      new XElement("document", Properties.Cast<Core.DocumentProperty>().Select(p =>
          new XElement("property", new XAttribute("name", p.Name), new XAttribute("type", (int)p.Type), p.Value)),
        new XElement("text", text)).Save((string)FileName);
      SetName((string)FileName);
      Saved = true;
    }

    /// <summary>Prints, once DocumentBeforePrint lets it (there is no printer here: nothing more happens).</summary>
    public bool PrintOut() => Application.RaiseBeforePrint(this);

    /// <summary>Closes the document unless a DocumentBeforeClose handler cancels; false when it stays open.</summary>
    public bool Close()
    {
      // Word's Close returns nothing and by default asks whether to save changes, but this one
      // never asks and never saves.
      if (!Application.RaiseBeforeClose(this))
      {
        return false;
      }
      ActiveWindow.Closed = true;
      Application.Documents.Remove(this);
      return true;
    }

    private void SetName(string fullName)
    {
      FullName = fullName;
      Name = fullName.Substring(fullName.LastIndexOfAny(new[] { '\\', '/' }) + 1);
    }
  }

  public class Window
  {
    internal Window(Document document)
    {
      Document = document;
      // Caption is set only here, so after SaveAs2 it keeps the old name, where Word's caption
      // follows the renamed document.
      Caption = document.Name;
      Selection = new Selection(document);
    }

    public Document Document { get; }

    public string Caption { get; set; }

    public Selection Selection { get; }

    internal bool Closed { get; set; }

    /// <summary>
    /// The body is empty here, where Word's SetFocus gives the window the keyboard focus.
    /// </summary>
    public void SetFocus()
    {
    }
  }

  /// <summary>The selection (or caret) in a document's text: Start and End are character positions.</summary>
  public class Selection
  {
    private readonly Document document;

    internal Selection(Document document)
    {
      this.document = document;
    }

    public int Start { get; set; }

    public int End { get; set; }

    public WdSelectionType Type => Start == End ? WdSelectionType.wdSelectionIP : WdSelectionType.wdSelectionNormal;

    public void TypeText(string Text)
    {
      // ReplaceSelection and Overtype are not read here, where Word inserts before the selection
      // when ReplaceSelection is false.
      document.Text = document.Text.Substring(0, Start) + Text + document.Text.Substring(End);
      Start = End = Start + Text.Length;
    }

    /// <summary>
    /// With a caret (Start equal to End) this deletes nothing, where Word's Delete removes the next
    /// character.
    /// </summary>
    public void Delete() => TypeText("");

    internal void Clamp()
    {
      End = Math.Min(End, document.Text.Length);
      Start = Math.Min(Start, End);
    }
  }

  public class Options
  {
    public bool Overtype { get; set; }

    public bool ReplaceSelection { get; set; } = true;
  }

  public class Range
  {
    internal Range(Document document)
    {
      Find = new Find(document);
    }

    public Find Find { get; }
  }

  public class Replacement
  {
    public string Text { get; set; }
  }

  public class Find
  {
    private readonly Document document;

    internal Find(Document document)
    {
      this.document = document;
    }

    public string Text { get; set; }

    public Replacement Replacement { get; } = new Replacement();

    /// <summary>
    /// Finds FindText (or Text) in the document, without case unless MatchCase is true; with Replace wdReplaceOne or
    /// wdReplaceAll it puts ReplaceWith (or Replacement.Text) in its place. True when the text was found.
    /// </summary>
    public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
      ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
      ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
      ref object MatchAlefHamza, ref object MatchControl)
    {
      // MatchWholeWord, MatchWildcards, Wrap and the other options are ignored and the whole text
      // is searched, and the Range is not moved onto the match as Word moves it.
      var what = FindText as string ?? Text;
      var with = ReplaceWith as string ?? Replacement.Text ?? "";
      var comparison = MatchCase is true ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
      var text = document.Text;
      var at = text.IndexOf(what, comparison);
      var found = at >= 0;
      var replace = Replace is WdReplace r ? r : WdReplace.wdReplaceNone;
      for (; at >= 0 && replace != WdReplace.wdReplaceNone; at = replace == WdReplace.wdReplaceAll ? text.IndexOf(what, at + with.Length, comparison) : -1)
      {
        text = text.Substring(0, at) + with + text.Substring(at + what.Length);
      }
      if (text != document.Text)
      {
        document.Text = text;
      }
      return found;
    }
  }
}
