using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Word;
using Microsoft.Win32;
using PXEPluginClient;
using SISNetUtilities;
using TorveRio.WordPlugin;
using TorveRio.WordPlugin.Classes;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Backend.Tests
{
  /// <summary>
  /// The add-in's jobs in the Word stand-in, signed in as ann of the agency "wordjobs" (branch 1 in the install's ini
  /// file, TEMP a folder of its own), on the back end and the pxemain stand-in; dialogs are answered from a timer.
  /// </summary>
  public class WordJobsTests : IDisposable
  {
    private static readonly string Store = Path.Combine(Path.GetTempPath(), "wordjobs");
    private static readonly string Temp = Path.Combine(Store, "temp");
    private readonly string oldTemp = Environment.GetEnvironmentVariable("TEMP");
    private readonly CDatabase db = BackEnd.CreateAgency("wordjobs");
    private readonly PxeMain.HttpsServer server;
    private readonly PXEPluginAPI api = new PXEPluginAPI();
    private readonly List<string> shown = new List<string>();
    private readonly Word.Application app = new Word.Application();
    private readonly ApplicationFactory factory = new ApplicationFactory();
    private ThisAddIn addIn;

    public WordJobsTests()
    {
      if (Directory.Exists(Store))
      {
        Directory.Delete(Store, true);
      }
      Directory.CreateDirectory(Path.Combine(Store, "Templates", "001"));
      Directory.CreateDirectory(Path.Combine(Store, "Data", "Config"));
      Directory.CreateDirectory(Temp);
      File.WriteAllText(Path.Combine(Store, "Data", "Config", "TorveRio.cfg"), "[Login]\nLastBranch=1\n");
      // Mono keeps a key per spelling of its path, and an add-in that read it keeps its key: written in the add-in's spelling
      using (var install = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\\VELTEVIK\\TorveRio\\Install"))
      {
        install.SetValue("Path", Store + "/");
        install.SetValue("AgencyName", "wordjobs");
        install.Flush();
      }
      Environment.SetEnvironmentVariable("TEMP", Temp);
      db.Execute(@"INSERT INTO Profile (ProfileID, EntityID, FName, LName, SortName, Code) VALUES (3, NULL, 'Main Office', NULL, NULL, NULL),
          (101, 1, 'Acme Roofing', NULL, 'ACME', 'ACME01'), (102, 1, 'Beta Builders', NULL, 'BETA', 'BETA01'), (105, 1, 'Wile', 'Coyote', 'COYOTE', NULL),
          (201, 1, 'Zenith Bakery', NULL, 'ZENITH', 'ZEN01'), (301, 1, 'Grace', 'Green', 'GREEN, GRACE', 'GG1'), (500, 1, 'Northwind Mutual', NULL, NULL, NULL);
        INSERT INTO Entity VALUES (1, 3);
        INSERT INTO AGYUserEntity (UserName, EntityID) VALUES ('ann', 1);
        INSERT INTO ProfileStatus VALUES (1, 'Active');
        INSERT INTO LECategory VALUES (7, 'Renewals');
        INSERT INTO LEInputTag (EntityID, InputTag) VALUES (1, 'Agent Note');
        INSERT INTO LEPermission VALUES (1, 11, 1), (1, 11, 2);
        INSERT INTO ProfileClassLookup VALUES (101, 1), (102, 1), (105, 3), (201, 4), (301, 2);
        INSERT INTO Client (ProfileID, EntityID, ProfileTypeID, ClientStatusID) VALUES (101, 1, 1, 1), (102, 1, 1, 1);
        INSERT INTO Prospect (ProfileID, ProfileTypeID, ClientStatusID) VALUES (201, 7, 1);
        INSERT INTO Contact (ProfileID, ProfileTypeID) VALUES (301, 3);
        INSERT INTO Individual (ProfileID, ProfileTypeID) VALUES (105, 5);
        INSERT INTO ClientIndividual VALUES (105, 5, 101, 'Owner', 11);
        INSERT INTO CompanyNAIC VALUES (7, 500, '12345');
        INSERT INTO Policy (PolicyID, CompanyNAICID, ProfileID, PolicyNo, Status, LOBCode, EffDt, ExpDt) VALUES (301, 7, 101, 'CPP-301', 'Active', 'CPKGE', '2026-01-01', '2027-01-01');
        INSERT INTO PolTracking (PolTrackingID, PolicyID, EffDt, ExpDt, PremiumAmt) VALUES (900, 301, '2026-01-01', '2027-01-01', 2500);
        INSERT INTO TFCategory VALUES (1, 'Letters'), (2, 'Policies');");
      server = BackEnd.StartPxeMain();
      api.Connect(@"wordjobs\ann", BackEnd.Password);
      Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\VELTEVIK\Word Addin", false);
      app.Documents.Add();
      Answering(form =>
      {
        form.Controls["txtUserName"].Text = @"wordjobs\ann";
        form.Controls["txtPassword"].Text = BackEnd.Password;
        Press(form, "btnOK");
      }, () => addIn = WordHost.Program.Start(app, factory));
      shown.Clear();
    }

    public void Dispose()
    {
      server.Stop();
      Environment.SetEnvironmentVariable("TEMP", oldTemp);
    }

    /// <summary>Runs an action while answering each modal form it shows once (its caption goes to shown).</summary>
    private void Answering(Action<Form> answer, Action run)
    {
      var answered = new HashSet<Form>();
      ExceptionDispatchInfo error = null;
      using (var timer = new Timer { Interval = 300 })
      {
        timer.Tick += (s, e) =>
        {
          foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToList())
          {
            shown.Add(form.Text);
            try
            {
              answer(form);
            }
            catch (Exception ex)
            {
              error = error ?? ExceptionDispatchInfo.Capture(ex);
              form.Close();
            }
          }
        };
        timer.Start();
        run();
      }
      error?.Throw();
    }

    private static T Get<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

    private static void Press(Form form, string name) => Get<Button>(form, name).PerformClick();

    private void Click(string button) => factory.GetRibbonFactory().Ribbons.Single().Tabs.Single().Groups.SelectMany(g => g.Items)
      .OfType<RibbonButton>().Single(b => b.Name == button).PerformClick();

    private string DocID => (string)addIn.GetPropertyValue("PXE_DOCID");

    private PxeServices.Documents.DocumentInfo Listed(int profileID, int category) =>
      api.GetDocumentList(1, profileID, "C", "2000-01-01", "2100-01-01", false, category).Single(d => d.TFDocumentID.ToString() == DocID);

    private byte[] Stored => File.ReadAllBytes(Path.Combine(Store, "TFile", DocID));

    private static void SaveCategorized(Form form, string fileName, int category)
    {
      var dialog = (CategoryDialog)form;
      dialog.FileName = fileName;
      Get<ComboBox>(dialog, "cboCategory").SelectedIndex = category;
      Press(dialog, "btnOK");
    }

    [UiFact]
    public void SaveToTorveRioFindsAndFilesUnderThePickedPolicyThenUnderAnotherClientAndPrintingDatesIt()
    {
      app.ActiveDocument.Text = string.Concat(Enumerable.Range(0, 50000).Select(i => i + " "));
      var found = new List<string>();
      Answering(form =>
      {
        if (form is CategoryDialog)
        {
          SaveCategorized(form, "Big letter", 1);
          return;
        }
        var grid = Get<DataGridView>(form, "gridResults");
        var tree = Get<TreeView>(form, "treeDetails");
        var keys = new[] { "acme", "zen", "green", "coyote", "cpp" };
        for (int type = 4; type >= 0; type--)
        {
          Get<ComboBox>(form, "cbSearchType").SelectedIndex = type;
          form.Controls["textSearch"].Text = keys[type];
          Press(form, "btnGo");
          found.Add(keys[type] + ":" + string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ProfileID"].Value)));
          grid.CurrentCell = grid.Rows[0].Cells[0];
          Press(form, "buttonOpenInXE");
        }
        tree.SelectedNode = tree.Nodes.Find("Po:301", true).Single();
        Press(form, "btnOK");
      }, () => Click("btnSaveToXE"));
      Assert.Equal(new[] { "SearchDialog", "Save To TorveRio" }, shown);
      Assert.Equal(new[] { "cpp:101", "coyote:105", "green:301", "zen:201", "acme:101" }, found);
      Assert.Equal(("Document1", "Big letter.docx"), (Listed(101, 2).Description, Listed(101, 2).Filename));
      var uploaded = Directory.GetFiles(Temp).Single(f => Guid.TryParse(Path.GetFileNameWithoutExtension(f), out _));
      Assert.True(Stored.Length > 262144);
      Assert.Equal(File.ReadAllBytes(uploaded), Stored);
      Assert.Equal(301, addIn.GetDocumentOwner());

      Assert.True(app.ActiveDocument.PrintOut());
      Assert.IsType<DateTime>(db.Scalar("SELECT LastPrintedDt FROM TFDocument WHERE TFDocumentID = " + DocID));

      shown.Clear();
      app.ActiveDocument.Text = "Moved";
      Answering(form =>
      {
        form.Controls["txtSearch"].Text = "beta";
        Press(form, "btnGo");
        Get<ListBox>(form, "lstClients").SelectedIndex = 0;
        form.Controls["txtFileName"].Text = "Moved";
        form.Controls["txtDescription"].Text = "Moved letter";
        Get<ComboBox>(form, "cboCategory").SelectedIndex = 0;
        Press(form, "btnOK");
      }, () => Click("btnSaveToXE"));
      Assert.Equal(new[] { "Save To Another TorveRio Client" }, shown);
      Assert.Equal(("Moved letter", "Moved.docx"), (Listed(102, 1).Description, Listed(102, 1).Filename));
      Assert.Contains("<text>Moved</text>", File.ReadAllText(Path.Combine(Store, "TFile", DocID)));
      Assert.Equal(102, addIn.GetDocumentOwner());
    }

    [UiFact]
    public void SaveAsNewTemplateStoresTheTemplateAndSaveTemplateUploadsTheChange()
    {
      void SaveAsNewTemplate(string name) => Answering(form =>
      {
        form.Controls["txtTemplateName"].Text = name;
        Get<ComboBox>(form, "cboCategory").SelectedIndex = 0;
        Press(form, "btnOK");
      }, () => Click("btnSaveTemplate"));
      Click("btnCreateTemplate");
      app.ActiveDocument.Text = "Dear <<Client Name>>,";
      SaveAsNewTemplate("Renewal");
      Assert.Equal(new[] { "Save As TorveRio Letter Template" }, shown);
      var template = Path.Combine(Store, "Templates", "001", "Renewal.docx");
      Assert.Equal(File.ReadAllBytes(Path.Combine(Temp, "Renewal.docx")), File.ReadAllBytes(template));
      Func<object> row = () => db.Scalar("SELECT string_agg(CONCAT_WS(':', EntityID, EmployeeID, LECategoryID, Description), ';') FROM LETemplate");
      Assert.Equal("1:11:7:Renewal", row());

      app.ActiveDocument.Text = "Dear <<Client Name>>, welcome back.";
      Answering(form => { }, () => Click("btnSimpleSave"));
      Assert.Equal(new[] { "Save As TorveRio Letter Template" }, shown);
      Assert.Contains("welcome back.", File.ReadAllText(template));
      Assert.Equal(File.ReadAllBytes(Path.Combine(Temp, "Renewal.docx")), File.ReadAllBytes(template));
      Assert.Equal("1:11:7:Renewal", row());

      // a template whose file has no extension is saved as .docx, and a legacy .let one keeps its extension
      File.WriteAllText(Path.Combine(Temp, "Renewal"), @"<document><property name=""IsTorveRioTemplate"" type=""2"">true</property>
        <property name=""PXE_TEMPLATENAME"" type=""4"">Renewal</property><text>See you soon.</text></document>");
      app.Documents.Open(Path.Combine(Temp, "Renewal"));
      Answering(form => { }, () => Click("btnSimpleSave"));
      Assert.Contains("See you soon.", File.ReadAllText(template));
      File.WriteAllText(Path.Combine(Temp, "Old.let"), @"<document><property name=""IsTorveRioTemplate"" type=""2"">true</property><text>Old letter &lt;&lt;Client Name&gt;&gt;</text></document>");
      app.Documents.Open(Path.Combine(Temp, "Old.let"));
      SaveAsNewTemplate("Legacy");
      Assert.Contains("Old letter", File.ReadAllText(Path.Combine(Store, "Templates", "001", "Legacy.let")));
    }

    [UiFact]
    public void OpeningADocumentWithInputTagsAsksForTheirValuesAndClosingItChangedSavesItToItsPolicy()
    {
      var file = Path.Combine(Temp, "tags.docx");
      File.WriteAllText(file, @"<document><property name=""IsTorveRio"" type=""2"">true</property><property name=""PXE_OWNERID"" type=""1"">301</property>
        <property name=""PXE_DOCTYPE"" type=""4"">POLICY</property><text>Note: &lt;&lt;Agent Note&gt;&gt;</text></document>");
      Answering(form =>
      {
        form.Controls["txtValue0"].Text = "call Monday";
        Press(form, "btnOK");
      }, () => app.Documents.Open(file));
      Assert.Equal(new[] { "TorveRio Input Tags" }, shown);
      Assert.Equal("Note: call Monday", app.ActiveDocument.Text);

      shown.Clear();
      Answering(form =>
      {
        if (form is CategoryDialog)
        {
          SaveCategorized(form, "", 0);
          return;
        }
        form.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick();
      }, () => Assert.False(app.ActiveDocument.Close()));
      Assert.Equal(new[] { "TorveRio", "Save To TorveRio" }, shown);
      // Filed under the policy it was saved under before, with no file name given.
      Assert.Equal("(No Subject).docx", Listed(101, 1).Filename);
      Assert.Equal("3:101:301", db.Scalar("SELECT ObjectTypeID || ':' || OwnerID || ':' || RefID FROM TFDocument WHERE TFDocumentID = " + DocID));
      Assert.Contains("<text>Note: call Monday</text>", File.ReadAllText(Path.Combine(Store, "TFile", DocID)));
    }
  }
}
