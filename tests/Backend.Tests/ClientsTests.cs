/*
 * Tests the Clients service as ann, and once as bob, of the agency "crmclients". The field
 * initializer creates the agency before the constructor inserts a small book of business for
 * entity 1. It holds clients, a prospect, individuals under each, a policy, claim, submission,
 * notes, documents, an invoice and one client in entity 2. The tests then check that searches,
 * summaries and lists return exactly these rows, and that CreateNewClient writes a client that
 * later searches find. The comparisons rely on the fixed IDs inserted here, such as 101 for Acme
 * Roofing and 301 for its policy.
 */
using System;
using System.Linq;
using PxeServices.Crm;
using PxeServices.PxeSystem;
using Xunit;

namespace Backend.Tests
{
  public class ClientsTests
  {
    /// <summary>
    /// A field initializer runs before the constructor body, so the agency and its employees 11 and
    /// 12 exist when the constructor's rows are inserted.
    /// </summary>
    private readonly SISNetUtilities.CDatabase database = BackEnd.CreateAgency("crmclients");

    public ClientsTests()
    {
      database.Execute(@"
        INSERT INTO Profile (ProfileID, EntityID, FName, MName, LName, SortName, Code) VALUES
          (101, 1, 'Acme Roofing', NULL, NULL, 'ACME', 'ACME01'), (102, 1, 'Jane', 'Q', 'Doe', 'DOE, JANE', 'DOEJ01'),
          (103, 1, 'Hidden Holdings', NULL, NULL, 'HIDDEN', 'HID01'), (104, 2, 'Acme Elsewhere', NULL, NULL, 'ACME', 'ACME02'),
          (105, 1, 'Wile', NULL, 'Coyote', 'COYOTE', NULL), (201, 1, 'Zenith Bakery', NULL, NULL, 'ZENITH', 'ZEN01'),
          (203, 1, 'Zed', NULL, 'Baker', 'BAKER', NULL), (500, 1, 'Northwind Mutual', NULL, NULL, 'NORTHWIND', NULL);
        INSERT INTO ProfileClassLookup VALUES (101, 1), (102, 1), (103, 1), (104, 1), (105, 3), (201, 4), (203, 3);
        INSERT INTO Client (ProfileID, EntityID, ProfileTypeID, ClientStatusID, Producer_EmployeeID, CSR_EmployeeID) VALUES
          (101, 1, 1, 1, 11, 12), (102, 1, 2, 1, 11, NULL), (103, 1, 1, 1, NULL, NULL), (104, 2, 1, 1, NULL, NULL);
        INSERT INTO ProfileAccess VALUES (103, 12);
        INSERT INTO Prospect (ProfileID, ProfileTypeID, ClientStatusID) VALUES (201, 7, 1);
        INSERT INTO ClientIndividual VALUES (105, 5, 101, 'Owner', 11);
        INSERT INTO ProspectIndividual VALUES (203, 201, 'Baker');
        INSERT INTO Address (ProfileID, AddressTypeID, Addr1, Addr2, City, StateCode, ZipCode) VALUES
          (101, 1, '1 Main St', 'Suite 2', 'Springfield', 'IL', '62701'), (101, 3, '9 Plant Rd', NULL, 'Decatur', 'IL', '62521');
        INSERT INTO RollodexMethod (ProfileID, RollodexMethodTypeID, Value, Ext) VALUES (101, 1, '5551234567', 12), (101, 3, '5559876543', NULL),
          (101, 101, 'info@acme.example', NULL), (101, 102, 'billing@acme.example', NULL), (101, 151, 'acme.example', NULL),
          (102, 101, 'jane@doe.example', NULL), (103, 101, 'secret@hidden.example', NULL), (104, 101, 'info@acme.example', NULL),
          (105, 101, 'wile@acme.example', NULL), (105, 1, '5550001111', 3), (203, 101, 'zed@zenith.example', NULL), (203, 1, '5554443333', NULL);
        INSERT INTO CompanyNAIC VALUES (7, 500, '12345');
        INSERT INTO Policy (PolicyID, CompanyNAICID, ProfileID, PolicyNo, Status, LOBCode, EffDt, ExpDt, Premium, Producer_EmployeeID) VALUES
          (301, 7, 101, 'CPP-301', 'Active', 'CPKGE', '2026-01-01', '2027-01-01', 2500, 11),
          (302, 7, 201, 'Q-302', 'New Quote', 'BOP', '2026-07-01', '2027-07-01', 900, NULL);
        INSERT INTO PolTracking VALUES (900, 301, NULL);
        INSERT INTO Submission (Prospect_ProfileID, PolicyID) VALUES (201, 302);
        INSERT INTO PolClaim (PolClaimID, PolicyID, ClaimCode, CoClaimCode, Status, LossDt, ProbableLossAmt) VALUES
          (401, 301, 'CL-401', 'NW-9', 'Open', '2026-02-01', 1234.5);
        INSERT INTO ProfileComment (ProfileID, Level, RefID, Item, Comments) VALUES (101, 'Policy', 301, 'CPP-301', 'Review at renewal');
        INSERT INTO NotesHeader (NoteID, EntityID, OwnerID, RefID, NoteTypeID, SubTitle, AddedBy, AddedTs) VALUES
          (1, 1, 101, 301, 2, 'Call about renewal', 11, '2026-05-01');
        INSERT INTO Appointment (AppointmentID, StartDt) VALUES (1, '2026-06-01');
        INSERT INTO NoteAssignedEmployees (EntityID, NoteID, EmployeeID, AppointmentID) VALUES (1, 1, 11, 1);
        INSERT INTO TFGroup VALUES (1, 'Correspondence');
        INSERT INTO TFDocument (TFDocumentID, EntityID, OwnerID, DocType, RefID, TFGroupID, FileName, DocDesc) VALUES
          (601, 1, 101, 'O', NULL, 1, 'letter.docx', 'Welcome letter'), (602, 1, 101, 'P', 301, 1, 'dec.pdf', 'Declarations'),
          (603, 1, 101, 'O', NULL, NULL, 'note.txt', 'Loose note');
        INSERT INTO UniqueData (ProfileID, GroupName, FieldName, DataValue) VALUES (101, 'Risk', 'Employees', '42');
        INSERT INTO Certificate (ProfileID, FormName, CertHolderName, Policies, CancellationDays, AdditionalInsured) VALUES
          (101, 'ACORD 25', 'City of Springfield', 'CPP-301', 30, 1);
        INSERT INTO ActInvoice (ProfileID, BillMethod, EffDt, DueDt, Amount, Balance) VALUES (101, 'A', '2026-01-01', current_date - 45, 500, 200);");
    }

    /// <summary>
    /// A shortcut for calls as ann, employee 11, who may not see profile 103.
    /// </summary>
    private static T Ann<T>(Func<IClients, T> call) => BackEnd.Call("Clients", @"crmclients\ann", call);

    [Fact]
    public void SearchesFindTheMatchingProfilesOfTheEntityThatTheEmployeeMaySee()
    {
      // The match ignores case. Profile 104 has the same sort name but belongs to entity 2, and
      // profile 105 is an individual, so only client 101 is found. Its type, status, producer (11)
      // and CSR (12) come back as names.
      var found = Ann(c => c.SimpleSearch(1, "aCmE"));
      Assert.Equal(new[] { 101 }, found.Select(r => r.ProfileId));
      Assert.Equal(new[] { "Acme Roofing", "ACME01", "Commercial", "Active", "Ann Archer", "Bob Baker" },
        new[] { found[0].ClientName, found[0].ClientId, found[0].ClientType, found[0].Status, found[0].Producer, found[0].CSR });
      Assert.Equal((101, "Springfield", "62701"), Ann(c => c.SimpleSearchExt(1, "acme")).Select(r => (r.ProfileId, r.City, r.ZipCode)).Single());
      // A term can match the start of a stored email address as well as the names.
      Assert.Equal(new[] { 102 }, Ann(c => c.SimpleSearch(1, "jane@DOE")).Select(r => r.ProfileId));
      // Profile 103 has a ProfileAccess row for employee 12 only, so ann's search misses it while
      // bob's finds it.
      Assert.Empty(Ann(c => c.SimpleSearch(1, "hidden")));
      Assert.Equal(103, BackEnd.Call<IClients, ClientSearchResultList>("Clients", @"crmclients\bob", c => c.SimpleSearch(1, "hidden")).Single().ProfileId);
      // Zenith Bakery is a prospect, not a client. SimpleSearch skips it and the prospect search
      // finds it, with ProfileTypeID 7 shown as "Commercial Prospect".
      Assert.Empty(Ann(c => c.SimpleSearch(1, "zenith")));
      var prospect = Ann(c => c.SimpleProspectSearchExt(1, "ZEN")).Single();
      Assert.Equal((201, "Zenith Bakery", "Commercial Prospect"), (prospect.ProfileId, prospect.ProspectName, prospect.ProspectType));
      // The email match ignores case. Profile 104 shares the address but is in entity 2, so Single
      // holds.
      var email = Ann(c => c.EmailSearch(1, "INFO@acme.example")).Single();
      Assert.Equal((101, "Acme Roofing", "C"), (email.ProfileId, email.ClientName, email.ProfileClassType));
      // With kind P the ID is a policy's, and the result is the profile that owns policy 301. The
      // kind K matches nothing.
      Assert.Equal((101, "P"), Ann(c => c.ProfileSearch(1, 301, "P")).Select(r => (r.ProfileId, r.ProfileClassType)).Single());
      Assert.Equal("Client", Ann(c => c.ProfileSearch(1, 101, "C")).Single().ProfileClassName);
      Assert.Empty(Ann(c => c.ProfileSearch(1, 101, "K")));
      // The add-in looks its documents' owners up by the names its search dialog gives their kinds.
      Assert.Equal(new[] { "101:P", "101:CL", "105:I", "201:PR", "201:P", "203:I" }, new[] { (301, "POLICY"), (401, "CLAIM"), (105, "INDIVIDUAL"),
        (201, "PROSPECT"), (302, "SUBMISSION"), (203, "PROSPECTINDIVIDUAL") }.Select(t => Ann(c => c.ProfileSearch(1, t.Item1, t.Item2)).Single())
        .Select(r => r.ProfileId + ":" + r.ProfileClassType));
    }

    [Fact]
    public void SummariesGiveTheProfileWithItsIndividualsPoliciesClaimsAndDocuments()
    {
      var summary = Ann(c => c.GetClientSummary(1, 101));
      // The type 1 row becomes Phone with its extension, as 5551234567 with 12 giving
      // "555-123-4567 x12". The type 3 row becomes Fax and the 151 row WebSite. Email takes the
      // 101 row, not billing@.
      Assert.Equal(new[] { "Acme Roofing", "Springfield", "555-123-4567 x12", "555-987-6543", "info@acme.example", "acme.example", "Ann Archer", "Commercial" },
        new[] { summary.Name, summary.Address.City, summary.Phone, summary.Fax, summary.Email, summary.WebSite, summary.ProducerName, summary.ClientType });
      // The invoice falls due 45 days before the day the test runs, so its 200 balance always
      // lands in an overdue period.
      Assert.Equal(200m, summary.BalancePeriods.Single(p => p.IsOverdue).Balance);
      // Note 1, assigned to employee 11 with an appointment, is the one open item.
      Assert.Equal("Call about renewal", summary.OpenItems.Single().NoteTitle);
      Assert.Equal(("CL-401", "CPP-301"), (summary.Claims.Single().ClaimNo, summary.Claims.Single().PolicyNo));
      // CompanyLogo carries the insurer's name, reached through CompanyNAIC 7 to profile 500.
      // HasComment is true because of the ProfileComment on policy 301.
      Assert.Equal(("CPP-301", "Northwind Mutual", true), (summary.Policies.Single().PolicyNo, summary.Policies.Single().CompanyLogo, summary.Policies.Single().HasComment));
      Assert.Equal(("Wile Coyote", "555-000-1111 x3", "wile@acme.example"),
        (summary.Individuals.Single().Name, summary.Individuals.Single().Phone, summary.Individuals.Single().Email));
      // A profile that ann may not see gives a summary with no name rather than a fault.
      Assert.Null(Ann(c => c.GetClientSummary(1, 103)).Name);

      var tree = Ann(c => c.GetClientSummaryWithDocTree(1, 101));
      // Document 603, which has no TFGroup, is left out of the tree, though GetClientDocuments
      // below counts all three. The policy document 602 comes before the client document 601.
      Assert.Equal(new[] { (602, 'P', "Correspondence"), (601, 'O', "Correspondence") }, tree.DocTree.Select(d => (d.TFDocumentID, d.DocTypeID, d.TFGroupName)));
      Assert.Equal((1, 1, 1), (tree.Policies.Count, tree.Claims.Count, tree.Individuals.Count));

      var prospect = Ann(c => c.GetProspectSummaryWithTree(1, 201));
      // The submission reaches the prospect through the Submission row. Zed's phone has no
      // extension, so it is formatted without " x".
      Assert.Equal(("Zenith Bakery", "Commercial Prospect", "Q-302", "Zed Baker", "555-444-3333"),
        (prospect.Name, prospect.ProspectType, prospect.Submissions.Single().PolicyNo, prospect.Individuals.Single().Name, prospect.Individuals.Single().Phone));

      var html = Ann(c => c.GetProfileSummary(1, 101, "C"));
      Assert.Contains("<h1>Acme Roofing</h1>", html.SummaryHtml);
      // The policies' insurer names are also returned apart from the HTML.
      Assert.Equal("Northwind Mutual", html.IconCompanyNames);
    }

    [Fact]
    public void ListsGiveTheClientsRows()
    {
      Assert.Equal("Owner", Ann(c => c.GetClientIndividuals(1, 101)).Single().Relation);
      var policy = Ann(c => c.GetClientPolicies(1, 101)).Single();
      // PolTrackingID 900 comes from the PolTracking row for policy 301, and FullTermPremium from
      // its 2500 premium.
      Assert.Equal((900, "Northwind Mutual", 2500m, "Acme Roofing"), (policy.PolTrackingID, policy.CompanyName, policy.FullTermPremium, policy.InsuredName));
      Assert.Equal(1234.5m, Ann(c => c.GetClientClaims(1, 101)).Single().ProbableLossAmt);
      // The note's RefID 301 gives it the type Policy and links it by policy number.
      Assert.Equal(("Policy", "CPP-301"), Ann(c => c.GetClientNotes(1, 101)).Select(n => (n.RefType, n.NoteLink)).Single());
      Assert.Equal(3, Ann(c => c.GetClientDocuments(1, 101)).Count);
      // The key joins the comment's level and the profile ID (101), not its RefID (301).
      Assert.Equal("Policy:101", Ann(c => c.GetClientComments(1, 101)).Single().CommentKey);
      Assert.Equal("42", Ann(c => c.GetClientUniqueData(1, 101)).Single().Value);
      Assert.True(Ann(c => c.GetClientCertificates(1, 101)).Single().HasAdditionalInsured);
      // This operation takes only the profile, with no entity. The mailing and plant addresses
      // have types 1 and 3.
      Assert.Equal(new[] { 1, 3 }, Ann(c => c.GetClientAddresses(101)).Select(a => a.Type).OrderBy(t => t));
      // The client's own addresses come first, then those of its individual 105. The website row
      // is not included.
      Assert.Equal(new[] { ("Client", "info@acme.example"), ("Client", "billing@acme.example"), ("Individual", "wile@acme.example") },
        Ann(c => c.GetAssociatedEmailAddresses(1, 101)).Select(e => (e.AddressType, e.Email)));
      var imported = Ann(c => c.ImportContacts(1, "ACME")).Single();
      Assert.Equal((101, "info@acme.example", "billing@acme.example"), (imported.ProfileId, imported.Email1, imported.Email2));
      // Unlike the summary, the import keeps the phone digits unformatted and only appends the
      // extension.
      Assert.Equal(("5551234567 x12", "5559876543"), (imported.PrimaryPhone, imported.Fax));
    }

    [Fact]
    public void CreateNewClientMakesAClientThatTheNextSearchFindsWithItsEmail()
    {
      // ProfileTypeID 2 is the type the search below reports as "Personal".
      var profile = new Profile { EntityID = 1, ProfileStatusID = 1, ActiveInd = true, FName = "Beta", LName = "Builders", SortName = "BETA",
        Code = "BETA01", ProfileTypeID = 2, Email = "office@beta.example", EmailDescription = "Office", AllowAutoAdd = true };
      Assert.True(Ann(c => c.CreateNewClient(profile)));
      // No date of birth was given: none is stored.
      Assert.Equal(DBNull.Value, database.Scalar("SELECT DOB FROM Profile WHERE Code = 'BETA01'"));
      // First and last name match together, so "beta builders" finds the new client.
      var found = Ann(c => c.SimpleSearch(1, "beta builders")).Single();
      Assert.Equal(("BETA01", "Personal", "Active"), (found.ClientId, found.ClientType, found.Status));
      var email = Ann(c => c.EmailSearch(1, "office@beta.example")).Single();
      // The email was stored on the same profile, with its AllowAutoAdd flag kept.
      Assert.Equal((found.ProfileId, true), (email.ProfileId, email.AllowAutoAdd));
    }
  }
}
