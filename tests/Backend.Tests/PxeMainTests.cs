/*
 * Drives the plugin client API, PXEPluginAPI, end to end against a server started by the
 * PxeMainStandIn fixture. The fixture seeds one agency with a client, a prospect, a contact,
 * linked individuals, a policy, a submission and a document. It also empties a file store under
 * the temp folder and adds letter-editor tags to the system database. xUnit builds the fixture
 * once for the class and shares it, so files, tags, profiles and notes written by one test remain
 * for later tests. Each test gets its own API object, connected as the agency user in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PxeMain;
using PXEPluginClient;
using PxeServices.Crm;
using PxeServices.Documents;
using PxeServices.PxeSystem;
using SISNetUtilities;
using Xunit;

namespace Backend.Tests
{
  /// <summary>The agency "plugin" with a client, prospect, contact and individual, and the pxemain stand-in on the client's port.</summary>
  public class PxeMainStandIn : IDisposable
  {

    /// <summary>
    /// Root folder for files uploaded through the API, where the template test reads its upload
    /// back.
    /// </summary>
    public static readonly string Store = Path.Combine(Path.GetTempPath(), "plugin");

    /// <summary>
    /// Field initializers run before the constructor body, so the agency exists before the
    /// constructor seeds it.
    /// </summary>
    public readonly CDatabase Database = BackEnd.CreateAgency("plugin");

    /// <summary>
    /// Start replaces this field, so tests reach the current server through it after a restart.
    /// </summary>
    public HttpsServer Server;

    public PxeMainStandIn()
    {
      // The store is emptied on every fixture build so that files from an earlier run cannot
      // satisfy the file checks. The template folder 001 is recreated because the template upload
      // writes into it.
      if (Directory.Exists(Store))
      {
        Directory.Delete(Store, true);
      }
      Directory.CreateDirectory(Path.Combine(Store, "Templates", "001"));
      // Entity 1 takes its name from profile 3. Individual 105 belongs to client 101, individual
      // 203 to prospect 201, and document 601 is filed under group 1 for client 101.
      Database.Execute(@"
        INSERT INTO Profile (ProfileID, EntityID, FName, LName, SortName, Code) VALUES (3, NULL, 'Main Office', NULL, NULL, NULL),
          (101, 1, 'Acme Roofing', NULL, 'ACME', 'ACME01'), (105, 1, 'Wile', 'Coyote', 'COYOTE', NULL), (201, 1, 'Zenith Bakery', NULL, 'ZENITH', 'ZEN01'),
          (203, 1, 'Zed', 'Baker', 'BAKER', NULL), (301, 1, 'Grace', 'Green', 'GREEN, GRACE', 'GG1'), (500, 1, 'Northwind Mutual', NULL, NULL, NULL);
        INSERT INTO Entity VALUES (1, 3);
        INSERT INTO ProfileStatus VALUES (1, 'Active');
        INSERT INTO LECategory VALUES (7, 'Renewals');
        INSERT INTO LEInputTag (EntityID, InputTag) VALUES (1, 'Agent Note');
        INSERT INTO UniqueDataField VALUES (9, 1, 1, 'Fleet', 'Trucks');
        INSERT INTO LEPermission VALUES (1, 11, 1);
        INSERT INTO ProfileClassLookup VALUES (101, 1), (105, 3), (201, 4), (203, 3), (301, 2);
        INSERT INTO Client (ProfileID, EntityID, ProfileTypeID, ClientStatusID, Producer_EmployeeID) VALUES (101, 1, 1, 1, 11);
        INSERT INTO Prospect (ProfileID, ProfileTypeID, ClientStatusID) VALUES (201, 7, 1);
        INSERT INTO Contact (ProfileID, ProfileTypeID) VALUES (301, 3);
        INSERT INTO Individual (ProfileID, ProfileTypeID) VALUES (105, 5);
        INSERT INTO ClientIndividual VALUES (105, 5, 101, 'Owner', 11);
        INSERT INTO ProspectIndividual VALUES (203, 201, 'Baker');
        INSERT INTO Address (ProfileID, AddressTypeID, Addr1, City, StateCode, ZipCode) VALUES (101, 1, '1 Main St', 'Springfield', 'IL', '62701');
        INSERT INTO RollodexMethod (ProfileID, RollodexMethodTypeID, Value) VALUES (101, 101, 'info@acme.example'), (105, 101, 'wile@acme.example'),
          (301, 101, 'grace@green.example');
        INSERT INTO CompanyNAIC VALUES (7, 500, '12345');
        INSERT INTO Policy (PolicyID, CompanyNAICID, ProfileID, PolicyNo, Status, LOBCode, EffDt, ExpDt) VALUES
          (301, 7, 101, 'CPP-301', 'Active', 'CPKGE', '2026-01-01', '2027-01-01'), (302, 7, 201, 'Q-302', 'New Quote', 'BOP', '2026-07-01', '2027-07-01');
        INSERT INTO PolTracking (PolTrackingID, PolicyID, EffDt, ExpDt, PremiumAmt) VALUES (900, 301, '2026-01-01', '2027-01-01', 2500);
        INSERT INTO Submission (Prospect_ProfileID, PolicyID) VALUES (201, 302);
        INSERT INTO TFGroup VALUES (1, 'Correspondence');
        INSERT INTO TFCategory VALUES (1, 'Letters'), (2, 'Policies');
        INSERT INTO TFDocument (TFDocumentID, EntityID, OwnerID, DocType, TFGroupID, FileName, DocDesc) VALUES (601, 1, 101, 'O', 1, 'letter.docx', 'Welcome letter');");
      // The system tag tables are cleared and given one field tag and one system-wide input tag,
      // which the input tag list then shows beside the agency's own tag.
      BackEnd.DBSys.Execute(@"DELETE FROM LEFieldTags; DELETE FROM LEInputTag;
        INSERT INTO LEFieldTags (TemplateType, CategoryType, MergeFieldDisplay, InternalTagDescription) VALUES ('Client', 'Letter', '<<Client Name>>', 'client name');
        INSERT INTO LEInputTag (InputTag) VALUES ('System Tag');");
      Start();
    }

    /// <summary>Starts a new stand-in, which knows no tokens.</summary>
    public void Start()
    {
      Server = BackEnd.StartPxeMain();
    }

    /// <summary>
    /// Stops whichever server Start last assigned.
    /// </summary>
    public void Dispose() => Server.Stop();
  }

  public class PxeMainTests : IClassFixture<PxeMainStandIn>
  {
    private readonly PxeMainStandIn standIn;
    /// <summary>
    /// xUnit constructs the test class again for each test, so every test gets a fresh API object.
    /// </summary>
    private readonly PXEPluginAPI api = new PXEPluginAPI();

    public PxeMainTests(PxeMainStandIn standIn)
    {
      this.standIn = standIn;
      // Connect's result is not checked here; the connect test covers the wrong and right
      // passwords.
      api.Connect(@"plugin\ann", BackEnd.Password);
    }

    [Fact]
    public void ConnectSignsInWithTheRightPasswordOnlyAndAgainWhenTheStandInForgotTheToken()
    {
      var other = new PXEPluginAPI();
      Assert.False(other.Connect(@"plugin\ann", "wrong"));
      Assert.True(other.Connect(@"plugin\ann", BackEnd.Password));
      // The restarted server knows no tokens issued before, so the next call is expected to
      // succeed by signing in again with the kept credentials.
      standIn.Server.Stop();
      standIn.Start();
      // GetEmployeeID for the second user is expected to return 12.
      Assert.Equal(12, other.GetEmployeeID("bob"));
    }

    [Fact]
    public void AgencyAndLetterEditorCallsGiveWhatWasWritten()
    {
      // Entity 1 is named by its profile 3, and the employees 11 and 12 come from the agency that
      // BackEnd created.
      Assert.Equal("1 Main Office", api.GetEntities().Select(e => e.ID + " " + e.Name).Single());
      Assert.Equal(new[] { "11 Ann Archer", "12 Bob Baker" }, api.GetEmployees().Select(e => e.ID + " " + e.Name));
      Assert.Equal(11, api.GetEmployeeID("ann"));
      Assert.Contains("1 Commercial C Client", api.GetProfileTypeList().Select(t => $"{t.ID} {t.Description} {t.ClassType} {t.ClassName}"));
      Assert.Equal("1 Active", api.GetProfileStatusList().Select(s => s.ID + " " + s.Description).Single());
      // Setting the user's current entity to 1 makes the read-back return that entity's name.
      api.SetUserCurrentEntity("ann", 1);
      Assert.Equal("Main Office", api.GetUserCurrentEntity("ann").Name);

      Assert.Equal("7 Renewals", api.GetLETemplateCategories().Select(c => c.ID + " " + c.Category).Single());
      Assert.Equal("Letter", api.GetLEFieldType("Client").Single().CategoryType);
      Assert.Equal("<<Client Name>> client name", api.GetLEFieldTags("Client", "Letter").Select(t => t.FieldDisplayName + " " + t.FieldDescription).Single());
      Assert.Equal("Client Fleet Trucks 9", api.GetLEUniqueDataFields(1).Select(f => $"{f.ProfileClass} {f.GroupName} {f.FieldName} {f.UniqueDataFieldID}").Single());
      // The inserted tag joins the seeded agency tag and the system tag, and the list is expected
      // to hold all three in alphabetical order.
      api.InsertInputFieldTag(1, "Claim Date");
      Assert.Equal(new[] { "Agent Note", "Claim Date", "System Tag" }, api.GetLEInputFieldTags(1, true).Select(t => t.InputTag));

      // Only employee 11 has an LEPermission row for entity 1.
      Assert.True(api.CheckLEPermissions(1, 1, 11, "plugin"));
      Assert.False(api.CheckLEPermissions(1, 1, 12, "plugin"));
      var template = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
      // A relative path with backslashes lands under the store's Templates\001 folder.
      api.UploadFile(1, @"Templates\001\Renewal.docx", 0, template);
      Assert.Equal(template, File.ReadAllBytes(Path.Combine(PxeMainStandIn.Store, "Templates", "001", "Renewal.docx")));
      // Before ModifyTemplate both values are 0; afterwards the second is the category 7 passed to
      // it.
      Assert.Equal(new[] { 0, 0 }, api.GetTemplate(1, "Renewal"));
      api.ModifyTemplate(1, 11, 7, "Renewal", 0, "plugin", "", ".docx");
      Assert.Equal(7, api.GetTemplate(1, "Renewal")[1]);
      // Only the type of LastPrintedDt is checked, since the value written is DateTime.Now.
      api.UpdateDocPrintDate(601, DateTime.Now);
      Assert.IsType<DateTime>(standIn.Database.Scalar("SELECT LastPrintedDt FROM TFDocument WHERE TFDocumentID = 601"));
    }

    [Fact]
    public void ADocumentUploadedInChunksIsFiledCategorizedListedAndReadBack()
    {
      Assert.Equal(new[] { "1 Letters", "2 Policies" }, api.GetCategories().Select(c => c.TFCategoryID + " " + c.Description));
      // Uploading 600,000 bytes in 262,144-byte chunks takes sequences 0, 1 and 2, and the last
      // chunk holds 75,712 bytes.
      const int chunkSize = 262144;
      var contents = Enumerable.Range(0, 600000).Select(i => (byte)(i * 13 + i / 256)).ToArray();
      for (int sequence = 0; sequence * chunkSize < contents.Length; sequence++)
      {
        api.UploadFile(1, "claim.pdf", sequence, contents.Skip(sequence * chunkSize).Take(chunkSize).ToArray());
      }
      // Files the uploaded claim.pdf as a document of individual 105 under the Correspondence
      // group and returns the new document ID.
      var id = api.AddServerFileToTFile(1, "claim.pdf", "Claim form", 105, 105, TFObjectTypes.Individual, 1, "Correspondence");
      Assert.True(id > 0);
      // The attachment count and category are then read straight from the row as 2:2.
      Assert.True(api.SetAttachmentCount(id, 2));
      Assert.True(api.AssignCategory(id, 2));
      Assert.Equal("2:2", standIn.Database.Scalar($"SELECT AttachmentCount || ':' || TFCategoryID FROM TFDocument WHERE TFDocumentID = {id}"));

      // The last argument 2, the category just assigned, lists the document; the argument 1 lists
      // nothing.
      var listed = api.GetDocumentList(1, 105, "I", "2000-01-01", "2100-01-01", false, 2).Single();
      Assert.Equal((id, "Claim form", "claim.pdf", "Correspondence", "Ann Archer"),
        (listed.TFDocumentID, listed.Description, listed.Filename, listed.GroupName, listed.LastUpdateEmployeeName));
      Assert.Empty(api.GetDocumentList(1, 105, "I", "2000-01-01", "2100-01-01", false, 1));

      // The read uses the same chunk size and loops on FileFetchID and sequence until TotalLength
      // bytes arrive.
      var chunk = api.GetDocumentContents(1, id, false, 11, false, "", 0, chunkSize, false);
      var read = new List<byte>(chunk.Contents);
      for (int sequence = 1; read.Count < chunk.TotalLength; sequence++)
      {
        read.AddRange(api.GetDocumentContents(1, id, false, 11, false, chunk.FileFetchID, sequence, chunkSize, false).Contents);
      }
      Assert.Equal(contents, read.ToArray());
    }

    [Fact]
    public void CrmSearchesSummariesAndImportsGiveTheProfilesWritten()
    {
      // The email search ignores case and returns the profile's class as C.
      Assert.Equal((101, "Acme Roofing", "C"), api.EmailSearch(1, "INFO@acme.example").Select(r => (r.ProfileId, r.ClientName, r.ProfileClassType)).Single());
      Assert.Equal((101, "Client"), api.ProfileSearch(1, 101, "C").Select(r => (r.ProfileId, r.ProfileClassName)).Single());
      // The summary gathers the address, the producer (employee 11), the email, policy CPP-301 and
      // the linked individual 105.
      var summary = api.GetClientSummary(1, 101);
      Assert.Equal(("Acme Roofing", "Springfield", "Ann Archer", "info@acme.example"), (summary.Name, summary.Address.City, summary.ProducerName, summary.Email));
      Assert.Equal(("CPP-301", "Wile Coyote"), (summary.Policies.Single().PolicyNo, summary.Individuals.Single().Name));

      // Each extended search covers one profile class, so each fragment finds only its one seeded
      // profile.
      Assert.Equal((101, "Springfield", "62701"), api.SimpleSearchExtClient(1, "acme").Select(r => (r.ProfileId, r.City, r.ZipCode)).Single());
      Assert.Equal((201, "Zenith Bakery"), api.SimpleSearchExtProspect(1, "zen").Select(r => (r.ProfileId, r.ProspectName)).Single());
      Assert.Equal((301, "GG1"), api.SimpleSearchExtContact(1, "green").Select(r => (r.ProfileId, r.ContactId)).Single());
      Assert.Equal((105, "CI", 101), api.SimpleSearchExtIndividual(1, "coyote").Select(r => (r.ProfileId, r.ContactType, r.OwnerProfileId)).Single());
      Assert.Equal(("CPP-301", "Acme Roofing", 101), api.SimpleSearchPolicy(1, "CPP").Select(r => (r.PolicyNo, r.ClientName, r.ClientProfileID)).Single());

      // Document 601 appears in the client's tree with its type O and its group's name.
      Assert.Contains((601, 'O', "Correspondence"), api.GetClientSummaryWithDocTree(1, 101).DocTree.Select(d => (d.TFDocumentID, d.DocTypeID, d.TFGroupName)));
      // The prospect summary finds the quote through the Submission row and the individual through
      // ProspectIndividual.
      var prospect = api.GetProspectSummaryWithTree(1, 201);
      Assert.Equal(("Zenith Bakery", "Q-302", "Zed Baker"), (prospect.Name, prospect.Submissions.Single().PolicyNo, prospect.Individuals.Single().Name));
      Assert.Equal(("1 Main St", "62701"), api.GetClientAddresses(101).Select(a => (a.AddressLine1, a.Zip)).Single());

      Assert.Equal((101, "info@acme.example"), api.ClientImportContacts(1, "ACME").Select(c => (c.ProfileId, c.Email1)).Single());
      Assert.Equal((301, "grace@green.example"), api.ContactImportContacts(1, "gr").Select(c => (c.ProfileId, c.Email1)).Single());
      Assert.Equal((105, "wile@acme.example"), api.IndividualImportContacts(1, "coyote").Select(c => (c.ProfileId, c.Email1)).Single());
      // The associated addresses are the client's own email followed by the email of its
      // individual 105.
      Assert.Equal(new[] { ("Client", "info@acme.example"), ("Individual", "wile@acme.example") },
        api.GetAssociatedEmailAddresses(1, 101).Select(e => (e.AddressType, e.Email)));
    }

    [Fact]
    public void CreatedClientsContactsAndIndividualsAreFoundByTheNextSearch()
    {
      // Each create is checked by the next extended search, which must find the new profile by its
      // code or its owner link.
      Assert.True(api.CreateNewClient(new Profile { EntityID = 1, ProfileStatusID = 1, ActiveInd = true, FName = "Beta", LName = "Builders",
        SortName = "BETA", Code = "BETA01", ProfileTypeID = 2, Email = "office@beta.example" }));
      Assert.Equal("BETA01", api.SimpleSearchExtClient(1, "beta").Single().ClientId);
      Assert.True(api.CreateNewContact(new Profile { EntityID = 1, ProfileStatusID = 1, ActiveInd = true, FName = "Olive", LName = "Oakes",
        SortName = "OAKES, OLIVE", Code = "OO1", ProfileTypeID = 3 }));
      Assert.Equal("OO1", api.SimpleSearchExtContact(1, "oakes").Single().ContactId);
      // Owner 101 is a client, so the new individual is reported with type CI and owner 101.
      Assert.True(api.CreateNewIndividual(new Profile { EntityID = 1, ActiveInd = true, FName = "Kit", LName = "Kerr", SortName = "KERR, KIT", ProfileTypeID = 5 },
        "Spouse", 101, true));
      Assert.Equal(("CI", 101), api.SimpleSearchExtIndividual(1, "kerr").Select(r => (r.ContactType, r.OwnerProfileId)).Single());
    }

    [Fact]
    public void ANoteWithAReminderIsStoredAndItsAppointmentListed()
    {
      var start = DateTime.Today.AddDays(5).AddHours(12);
      var note = new Note { Title = "Renewal call", Text = "Call Acme", Reminder = true, ReminderStart = start, ReminderEnd = start.AddDays(1),
        RecurrenceType = "None", RecurrenceDailyEvery = "1" };
      // The note is assigned to employee 11 only, so exactly one appointment is expected in the
      // next 30 days.
      var id = api.InsertNoteWIDs(1, 101, 0, 0, note, new List<int> { 11 });
      Assert.Equal("101:Renewal call", standIn.Database.Scalar($"SELECT OwnerID || ':' || SubTitle FROM NotesHeader WHERE NoteID = {id}"));
      var appointment = api.GetEmployeeAppointments(DateTime.Today, DateTime.Today.AddDays(30), false).Single();
      // The listed appointment must carry the AppointmentID stored for the note, the reminder's
      // start and owner 11 as a short. The Scalar result is compared as an object.
      Assert.Equal((standIn.Database.Scalar($"SELECT AppointmentID FROM NoteAssignedEmployees WHERE NoteID = {id}"), start, (short)11),
        ((object)appointment.AppointmentId, appointment.StartDt, appointment.OwnerEmployeeId));
    }
  }
}
