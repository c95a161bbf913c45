// Stand-in for Word's window: the ribbon's visible tabs and buttons, the active document's text (editable; the caret is
// Word's selection), the task panes of its window, and New, Open, Save as, Print and Close, which raise Word's events.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Word;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using TorveRio.WordPlugin;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
  public class WordWindow : Form
  {
    private readonly Word.Application app;
    private readonly ApplicationFactory factory;
    private readonly ToolStrip ribbon = new ToolStrip();
    private readonly ToolStripComboBox documents = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
    private readonly TextBox text = new TextBox { Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
    private readonly Panel panes = new Panel { Dock = DockStyle.Right, Width = 0 };
    private Word.Document shown;
    private bool refreshing;

    public WordWindow(Word.Application app, ThisAddIn addIn, ApplicationFactory factory)
    {
      this.app = app;
      this.factory = factory;
      Size = new Size(1000, 700);
      var file = new ToolStrip();
      file.Items.Add("New", null, (s, e) => Run(() => app.Documents.Add()));
      file.Items.Add("Open", null, (s, e) => Run(() =>
      {
        using (var dialog = new OpenFileDialog())
          if (dialog.ShowDialog(this) == DialogResult.OK) app.Documents.Open(dialog.FileName);
      }));
      file.Items.Add("Save as", null, (s, e) => Run(() =>
      {
        using (var dialog = new SaveFileDialog())
          if (app.ActiveDocument != null && dialog.ShowDialog(this) == DialogResult.OK) app.ActiveDocument.SaveAs2(dialog.FileName);
      }));
      file.Items.Add("Print", null, (s, e) => Run(() => app.ActiveDocument?.PrintOut()));
      file.Items.Add("Close", null, (s, e) => Run(() => app.ActiveDocument?.Close()));
      file.Items.Add(documents);
      documents.SelectedIndexChanged += (s, e) => { if (!refreshing) Run(() => app.Documents.ElementAt(documents.SelectedIndex).Activate()); };
      Controls.AddRange(new Control[] { text, panes, ribbon, file });
      text.TextChanged += (s, e) => { if (shown != null && shown.Text != text.Text) shown.Text = text.Text; };
      System.Windows.Forms.Application.Idle += ShowDocument;
      app.Quitting += () => BeginInvoke(new Action(Close));
      FormClosing += (s, e) => e.Cancel = app.Documents.ToList().Any(d => !d.Close());
      FormClosed += (s, e) =>
      {
        System.Windows.Forms.Application.Idle -= ShowDocument;
        ((IEntryPoint)addIn).OnShutdown();
      };
      RefreshWindow();
    }

    /// <summary>
    /// Runs a command, then shows what it changed: ribbon, documents and task panes. As in Word, an exception that a command
    /// lets out ends that command only; it is printed on standard error.
    /// </summary>
    private void Run(Action command)
    {
      try
      {
        command();
      }
      catch (Exception e)
      {
        Console.Error.WriteLine(e);
      }
      RefreshWindow();
    }

    private void RefreshWindow()
    {
      refreshing = true;
      ribbon.Items.Clear();
      foreach (var tab in factory.GetRibbonFactory().Ribbons.SelectMany(r => r.Tabs).Where(t => t.Visible))
      {
        ribbon.Items.Add(new ToolStripLabel(tab.Label + ":"));
        foreach (var button in tab.Groups.SelectMany(g => g.Items).OfType<RibbonButton>().Where(b => b.Visible))
        {
          // Unlike Word, only ribbon buttons are shown here, and a ribbon change appears only
          // after the next command runs through Run.
          ribbon.Items.Add(button.Label, null, (s, e) => Run(button.PerformClick));
        }
      }
      documents.Items.Clear();
      documents.Items.AddRange(app.Documents.Select(d => (object)d.Name).ToArray());
      documents.SelectedIndex = app.Documents.ToList().IndexOf(app.ActiveDocument);
      panes.Controls.Clear();
      foreach (var pane in factory.TaskPanes.Where(p => p.Visible && p.Window != null && p.Window == app.ActiveWindow))
      {
        var box = new GroupBox { Text = pane.Title, Width = pane.Width, Dock = DockStyle.Right };
        pane.Control.Dock = DockStyle.Fill;
        box.Controls.Add(pane.Control);
        panes.Controls.Add(box);
      }
      panes.Width = panes.Controls.Cast<Control>().Sum(c => c.Width);
      refreshing = false;
      ShowDocument(null, null);
    }

    /// <summary>
    /// When idle: shows the active document's text if it changed (the caret at Word's selection), or else gives Word
    /// the caret's place.
    /// </summary>
    private void ShowDocument(object sender, EventArgs e)
    {
      var doc = app.ActiveDocument;
      Text = (doc == null ? "" : doc.ActiveWindow.Caption + " - ") + "Word";
      text.Enabled = doc != null;
      if (doc != shown || doc != null && doc.Text != text.Text)
      {
        shown = doc;
        text.Text = doc?.Text ?? "";
        if (doc != null)
        {
          text.Select(doc.ActiveWindow.Selection.Start, doc.ActiveWindow.Selection.End - doc.ActiveWindow.Selection.Start);
        }
      }
      else if (doc != null)
      {
        doc.ActiveWindow.Selection.Start = text.SelectionStart;
        doc.ActiveWindow.Selection.End = text.SelectionStart + text.SelectionLength;
      }
    }
  }
}
