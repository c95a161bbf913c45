/*
 * Tests the Agency service end to end, calling it as ann of the agency "agencysvc" through
 * BackEnd.Call. The constructor runs before every test, because xUnit makes a new instance for
 * each one. It builds the agency's schema with CreateAgency and adds the rows the tests read back.
 * It also resets the letter-editor tag tables in the shared phxsys database. Each test then checks
 * a group of operations against those rows, or changes data through the service and reads it back
 * through the service or straight from the agency's database.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using PxeServices;
using PxeServices.PxeSystem;
using SISNetUtilities;
using Xunit;

namespace Backend.Tests
{
  public class AgencyTests
  {
    /// <summary>
    /// Agency name, then logon name: the form that BackEnd.Call expects for fullUserName, and the
    /// part before the backslash chooses the agency.
    /// </summary>
    private const string Ann = @"agencysvc\ann";
    private readonly CDatabase database;

    public AgencyTests()
    {
      // CreateAgency already adds profiles 1 and 2 with employees 11 (ann) and 12 (bob). Profiles
      // 3 and 4 here only give entities 1 and 2 their names through Entity.ProfileID.
      database = BackEnd.CreateAgency("agencysvc");
      database.Execute(@"
        INSERT INTO Profile (ProfileID, FName) VALUES (3, 'Main Office'), (4, 'North Branch');
        INSERT INTO Entity (EntityID, ProfileID) VALUES (1, 3), (2, 4);
        INSERT INTO ProfileStatus (ProfileStatusID, Description) VALUES (1, 'Active'), (2, 'Lapsed');
        INSERT INTO LECategory (LECategoryID, Category) VALUES (7, 'Renewals');
        INSERT INTO LEInputTag (EntityID, InputTag) VALUES (1, 'Agent Note');
        INSERT INTO UniqueDataField (UniqueDataFieldID, EntityID, ProfileClassID, GroupName, FieldName) VALUES (9, 1, 1, 'Fleet', 'Trucks');
        INSERT INTO LEPermission (EntityID, EmployeeID, UploadType) VALUES (1, 11, 1);
        INSERT INTO TFDocument (TFDocumentID, FileName) VALUES (40, 'letter.docx');");
      // These tables live in phxsys, which every test class shares, so they are emptied before
      // they are refilled. The phxsys LEInputTag row carries no entity; it is the extra tag that
      // GetLEInputFieldTags returns when its second argument is true.
      BackEnd.DBSys.Execute(@"DELETE FROM LEFieldTags; DELETE FROM LEInputTag;
        INSERT INTO LEFieldTags (TemplateType, CategoryType, MergeFieldDisplay, InternalTagDescription)
          VALUES ('Client', 'Letter', '<<Client Name>>', 'client name'), ('Client', 'Notice', '<<Due Date>>', 'due date');
        INSERT INTO LEInputTag (InputTag) VALUES ('System Tag');");
    }

    /// <summary>
    /// This shortcut serves operations that return a value. Void operations call the Action
    /// overload of BackEnd.Call&lt;IAgency&gt; directly.
    /// </summary>
    private static T Call<T>(Func<IAgency, T> call) => BackEnd.Call("Agency", Ann, call);

    [Fact]
    public void EntitiesEmployeesAndProfileListsComeBackAndTheCurrentEntityIsKept()
    {
      // Sorted, so the check does not depend on the order in which the service returns the
      // entities.
      Assert.Equal(new[] { "1 Main Office", "2 North Branch" }, Call(a => a.GetEntities()).Select(e => e.ID + " " + e.Name).OrderBy(s => s));
      Assert.Equal(new[] { "11 Ann Archer", "12 Bob Baker" }, Call(a => a.GetEmployees()).Select(e => e.ID + " " + e.Name));
      // The logon IDs that CreateAgency gave to profiles 1 and 2 map to employees 11 and 12.
      Assert.Equal(new[] { 11, 12 }, new[] { "ann", "bob" }.Select(u => Call(a => a.GetEmployeeID(u))));
      // Only rows of class type C are compared, so any other profile types in the list do not
      // affect the test.
      Assert.Equal(new[] { "1 Commercial C Client", "2 Personal C Client" },
        Call(a => a.GetProfileTypeList()).Where(t => t.ClassType == "C").Select(t => $"{t.ID} {t.Description} {t.ClassType} {t.ClassName}"));
      Assert.Equal(new[] { "1 Active", "2 Lapsed" }, Call(a => a.GetProfileStatusList()).Select(s => s.ID + " " + s.Description));

      // Ann has no current entity until one is set; the second set replaces the first, so entity 2
      // comes back.
      Assert.Null(Call(a => a.GetUserCurrentEntity("ann")));
      BackEnd.Call<IAgency>("Agency", Ann, a => a.SetUserCurrentEntity("ann", 1));
      BackEnd.Call<IAgency>("Agency", Ann, a => a.SetUserCurrentEntity("ann", 2));
      var current = Call(a => a.GetUserCurrentEntity("ann"));
      Assert.Equal("2 North Branch", current.ID + " " + current.Name);
    }

    [Fact]
    public void LetterEditorListsShowWhatWasWrittenAndANewInputTag()
    {
      Assert.Equal("7 Renewals", Call(a => a.GetLETemplateCategories()).Select(c => c.ID + " " + c.Category).Single());
      // One row per category type among the Client tags, so Letter and Notice each appear once.
      Assert.Equal(new[] { "Letter", "Notice" }, Call(a => a.GetLEFieldType("Client")).Select(t => t.CategoryType).OrderBy(s => s));
      var tag = Call(a => a.GetLEFieldTags("Client", "Notice")).Single();
      Assert.Equal("Client Notice <<Due Date>> due date", $"{tag.TemplateType} {tag.CategoryType} {tag.FieldDisplayName} {tag.FieldDescription}");
      var field = Call(a => a.GetLEUniqueDataFields(1)).Single();
      // ProfileClassID 1 on field 9 comes back as the class name "Client".
      Assert.Equal("Client Fleet Trucks 9", $"{field.ProfileClass} {field.GroupName} {field.FieldName} {field.UniqueDataFieldID}");

      BackEnd.Call<IAgency>("Agency", Ann, a => a.InsertInputFieldTag(1, "Claim Date"));
      // With false, only entity 1's own tags come back: the one inserted above plus the one just
      // added. With true, the phxsys "System Tag" follows them.
      Assert.Equal(new[] { "Agent Note", "Claim Date" }, Call(a => a.GetLEInputFieldTags(1, false)).Select(t => t.InputTag));
      Assert.Equal(new[] { "Agent Note", "Claim Date", "System Tag" }, Call(a => a.GetLEInputFieldTags(1, true)).Select(t => t.InputTag));
    }

    [Fact]
    public void AnUploadedTemplateIsStoredAndRecordedAndANameOutsideTheFolderIsRefused()
    {
      // The test expects uploads under the agency's FileStore (the temp folder that CreateAgency
      // sets), then Templates, then the entity number padded to three digits.
      var folder = Path.Combine(Path.GetTempPath(), "agencysvc", "Templates", "001");
      Directory.CreateDirectory(folder);
      var data = new byte[] { 80, 75, 3, 4, 0, 255, 13, 10 };
      // The second call passes 1 instead of 0 and appends to the file instead of starting it over,
      // so the file holds the eight bytes twice.
      BackEnd.Call<IAgency>("Agency", Ann, a => a.UploadTemplate(1, "Renewal.docx", 0, data));
      BackEnd.Call<IAgency>("Agency", Ann, a => a.UploadTemplate(1, "Renewal.docx", 1, data));
      Assert.Equal(data.Concat(data), File.ReadAllBytes(Path.Combine(folder, "Renewal.docx")));
      // A name that climbs out of the folder with ".." is refused with a fault, and the next check
      // confirms nothing was written one level up.
      var fault = Assert.Throws<FaultException<PxeServiceFault>>(() => BackEnd.Call<IAgency>("Agency", Ann, a => a.UploadTemplate(1, "../Renewal.docx", 0, data)));
      Assert.Contains("inside the template folder", fault.Detail.Reason);
      Assert.False(File.Exists(Path.Combine(folder, "..", "Renewal.docx")));

      // Before ModifyTemplate, no template record exists and both IDs are 0.
      Assert.Equal(new[] { 0, 0 }, Call(a => a.GetTemplate(1, "Renewal")));
      // A template ID of 0 creates the record with category 7. The lookup by "RENEWAL" that
      // follows shows the name match ignores case.
      BackEnd.Call<IAgency>("Agency", Ann, a => a.ModifyTemplate(1, 11, 7, "Renewal", 0, "agencysvc", "", ".docx"));
      var ids = Call(a => a.GetTemplate(1, "RENEWAL"));
      Assert.Equal(7, ids[1]);
      // Passing the returned ID updates the same record instead of adding one: the ID stays and
      // the category becomes 8.
      BackEnd.Call<IAgency>("Agency", Ann, a => a.ModifyTemplate(1, 11, 8, "Renewal", ids[0], "agencysvc", "", ".docx"));
      Assert.Equal(new[] { ids[0], 8 }, Call(a => a.GetTemplate(1, "Renewal")));
    }

    [Fact]
    public void LetterEditorPermissionsAnswerByEmployeeAndPrintingStampsTheDocument()
    {
      // Only entity 1 with employee 11 matches the LEPermission row. Changing the employee to 12
      // or the entity to 2 gives false.
      Assert.True(Call(a => a.CheckLEPermissions(1, 1, 11, "agencysvc")));
      Assert.False(Call(a => a.CheckLEPermissions(1, 1, 12, "agencysvc")));
      Assert.False(Call(a => a.CheckLEPermissions(2, 1, 11, "agencysvc")));

      const string printed = "SELECT LastPrintedDt FROM TFDocument WHERE TFDocumentID = 40";
      // LastPrintedDt starts NULL, which reads back as DBNull, until UpdateDocPrintDate stamps a
      // date on document 40.
      Assert.IsType<DBNull>(database.Scalar(printed));
      BackEnd.Call<IAgency>("Agency", Ann, a => a.UpdateDocPrintDate(40, DateTime.Now));
      Assert.IsType<DateTime>(database.Scalar(printed));
    }
  }
}
