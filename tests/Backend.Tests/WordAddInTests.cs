using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Word;
using Microsoft.Win32;
using TorveRio.WordPlugin;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Backend.Tests
{
  /// <summary>Skipped without a display: the add-in's forms need one (xvfb-run -a).</summary>
  public sealed class UiFactAttribute : FactAttribute
  {
    public UiFactAttribute() => Skip = Environment.GetEnvironmentVariable("DISPLAY") == null ? "needs a display" : null;
  }

  /// <summary>
  /// The Word add-in started in the Word stand-in as WordHost starts it, on the back end and the pxemain stand-in. Its
  /// dialogs and message boxes are answered in code from a timer while they are shown.
  /// </summary>
  public class WordAddInTests : IDisposable
  {
    private readonly PxeMain.HttpsServer server;
    private Word.Application app;
    private ApplicationFactory factory;
    private ThisAddIn addIn;

    public WordAddInTests()
    {
      BackEnd.CreateAgency("wordaddin").Execute(@"INSERT INTO Profile (ProfileID, FName) VALUES (3, 'Main Office');
        INSERT INTO Entity (EntityID, ProfileID) VALUES (1, 3);
        INSERT INTO AGYUserEntity (UserName, EntityID) VALUES ('ann', 1), ('bob', 1);
        INSERT INTO LEPermission (EntityID, EmployeeID, UploadType) VALUES (1, 11, 1)");
      BackEnd.DBSys.Execute(@"INSERT INTO LEFieldTags (TemplateType, CategoryType, MergeFieldDisplay, InternalTagDescription)
        SELECT 'Client', 'Letter', '<<Client Name>>', 'client name' WHERE NOT EXISTS (SELECT 1 FROM LEFieldTags WHERE MergeFieldDisplay = '<<Client Name>>')");
      server = BackEnd.StartPxeMain();
    }

    public void Dispose() => server.Stop();

    /// <summary>Starts Word with a new document and the add-in; answer gets each modal form shown meanwhile.</summary>
    private void Start(Action<Form> answer, bool forget = true)
    {
      if (forget)
      {
        Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\VELTEVIK\Word Addin", false);
      }
      app = new Word.Application();
      factory = new ApplicationFactory();
      app.Documents.Add();
      Answering(answer, () => addIn = WordHost.Program.Start(app, factory));
    }

    private static void Answering(Action<Form> answer, Action run)
    {
      using (var timer = new Timer { Interval = 300 })
      {
        timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(answer);
        timer.Start();
        run();
      }
    }

    private static void SignIn(Form form, string user, string password)
    {
      form.Controls["txtUserName"].Text = @"wordaddin\" + user;
      form.Controls["txtPassword"].Text = password;
      ((Button)form.Controls["btnOK"]).PerformClick();
    }

    private static void Cancel(Form form) => ((Button)form.Controls["btnCancel"]).PerformClick();

    private RibbonTab Tab => factory.GetRibbonFactory().Ribbons.Single().Tabs.Single();

    private void Click(string button) => Tab.Groups.SelectMany(g => g.Items).OfType<RibbonButton>().Single(b => b.Name == button).PerformClick();

    [UiFact]
    public void SignInStaysOpenOnAWrongPasswordShowsTheTabAndIsKeptForTheNextStart()
    {
      string message = null;
      Start(form =>
      {
        message = form.Controls["lblMessage"].Text;
        SignIn(form, "ann", message == "" ? "wrong" : BackEnd.Password);
      });
      Assert.Equal("The user name or the password is wrong.", message);
      Assert.True(Tab.Visible);
      Assert.Equal("TorveRioTab", ((RibbonUI)factory.GetRibbonFactory().Ribbons[0].RibbonUI).ActiveTab);

      Start(Cancel, false);
      Assert.True(Tab.Visible);
    }

    [UiFact]
    public void CancelledSignInHidesTheTab()
    {
      Start(Cancel);
      Assert.False(Tab.Visible);
    }

    [UiFact]
    public void CreateTemplateOpensATemplateWithTheFieldTagsPaneForAPermittedUserOnly()
    {
      Start(form => SignIn(form, "ann", BackEnd.Password));
      Click("btnCreateTemplate");
      Assert.Equal(2, app.Documents.Count);
      Assert.Equal("TorveRio Letter Template", app.ActiveWindow.Caption);
      Assert.True(addIn.IsTorveRioTemplate());
      Assert.True(factory.TaskPanes.Single().Visible);

      Start(form => SignIn(form, "bob", BackEnd.Password));
      string caption = null;
      Answering(form => { caption = form.Text; form.Close(); }, () => Click("btnCreateTemplate"));
      Assert.Equal("Invalid Permissions", caption);
      Assert.Equal(1, app.Documents.Count);
    }

    [UiFact]
    public void TheFieldTagsPaneInsertsTheChosenTagAtTheCaret()
    {
      Start(form => SignIn(form, "ann", BackEnd.Password));
      Click("btnFieldTags");
      var pane = factory.TaskPanes.Single().Control;
      var tags = (ListBox)pane.Controls["lstFieldTags"];
      Assert.Equal("Client Letter <<Client Name>>", pane.Controls["cboTemplateType"].Text + " " + pane.Controls["cboCategoryType"].Text + " " + tags.Items[0]);

      app.ActiveDocument.Text = "Dear ,";
      app.Selection.Start = app.Selection.End = 5;
      tags.SelectedIndex = 0;
      ((Button)pane.Controls["btnInsert"]).PerformClick();
      Assert.Equal("Dear <<Client Name>>,", app.ActiveDocument.Text);
    }

    [Fact]
    public void GetEntityReadsTheLastBranchFromTheInstallsIniFile()
    {
      var path = Path.Combine(Path.GetTempPath(), "wordaddin") + "/";
      Directory.CreateDirectory(path + "Data/Config");
      File.WriteAllText(path + "Data/Config/TorveRio.cfg", "[Other]\nLastBranch=3\n[Login]\nLastBranch = 7\n");
      using (var install = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\\VELTEVIK\\TorveRio\\Install"))
      {
        install.SetValue("Path", path);
        install.Flush(); // Mono keeps a key per spelling of its path, and an add-in that read it keeps its key: the add-in's spelling
      }
      var addIn = new ThisAddIn(new ApplicationFactory(), null);
      addIn.GetEntity();
      Assert.Equal(7, addIn.entity);
    }
  }
}
