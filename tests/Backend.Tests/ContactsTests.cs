/*
 * Checks the CRM contact and individual services against an agency database seeded in the
 * constructor. Each test calls the services through BackEnd.Call as the same agency user, then
 * checks what the searches, imports and create calls return. Where the services return no matching
 * field, the test reads the Profile table directly. The seed links individual 401 to client 101
 * through ClientIndividual and individual 402 to contact 301 through ContactIndividual, and the
 * individual searches report these links as owners.
 */
using System;
using System.Linq;
using PxeServices.Crm;
using PxeServices.PxeSystem;
using Xunit;

namespace Backend.Tests
{
  public class ContactsTests
  {
    /// <summary>
    /// xUnit builds a new instance for every test, so this field and the constructor's inserts run
    /// once per test.
    /// </summary>
    private readonly SISNetUtilities.CDatabase database = BackEnd.CreateAgency("crmcontacts");

    public ContactsTests()
    {
      // RollodexMethod rows hold each profile's emails and phones by type. The import tests expect
      // type 101 as Email1, 153 as the mobile phone, 1 as the primary phone and 2 as the business
      // phone.
      database.Execute(@"
        INSERT INTO Profile (ProfileID, EntityID, FName, LName, SortName, Code) VALUES (101, 1, 'Acme Roofing', NULL, 'ACME', 'ACME01'),
          (301, 1, 'Grace', 'Green', 'GREEN, GRACE', 'GG1'), (302, 1, 'Harbor Insurance', NULL, 'HARBOR', 'HARB'),
          (401, 1, 'Ivy', 'Ives', 'IVES, IVY', 'IV1'), (402, 1, 'Ned', 'Nash', 'NASH, NED', 'NN1');
        INSERT INTO ProfileClassLookup VALUES (101, 1), (301, 2), (302, 2), (401, 3), (402, 3);
        INSERT INTO Client (ProfileID, EntityID, ProfileTypeID, ClientStatusID) VALUES (101, 1, 1, 1);
        INSERT INTO Contact (ProfileID, ProfileTypeID) VALUES (301, 3), (302, 4);
        INSERT INTO Individual (ProfileID, ProfileTypeID) VALUES (401, 5), (402, 6);
        INSERT INTO ClientIndividual VALUES (401, 5, 101, 'Owner', 11);
        INSERT INTO ContactIndividual VALUES (402, 6, 301, 'Assistant', 11);
        INSERT INTO Address (ProfileID, AddressTypeID, Addr1, City, StateCode, ZipCode) VALUES (302, 1, '5 Dock St', 'Portland', 'ME', '04101');
        INSERT INTO RollodexMethod (ProfileID, RollodexMethodTypeID, Value, Ext) VALUES (301, 101, 'grace@green.example', NULL),
          (301, 1, '5552223333', 7), (301, 153, '5554445555', NULL), (302, 101, 'claims@harbor.example', NULL),
          (401, 101, 'ivy@acme.example', NULL), (402, 101, 'ned@green.example', NULL), (402, 2, '5556667777', NULL);");
    }

    /// <summary>
    /// Reads DOB straight from the Profile row, because the service results carry no birth date.
    /// The tests expect DBNull.Value when none was stored.
    /// </summary>
    private object BirthDate(int profileId) => database.Scalar($"SELECT DOB FROM Profile WHERE ProfileID = {profileId}");

    /// <summary>
    /// Each helper opens the named service as the agency user and returns whatever the lambda gets
    /// from it.
    /// </summary>
    private static T Contacts<T>(Func<IContacts, T> call) => BackEnd.Call("Contacts", @"crmcontacts\ann", call);

    private static T Individuals<T>(Func<IIndividuals, T> call) => BackEnd.Call("Individuals", @"crmcontacts\ann", call);

    [Fact]
    public void ContactSearchesAndImportFindTheMatchingContacts()
    {
      // Search text in capitals still matches, and a plain contact is expected to own itself
      // (owner 301 for profile 301).
      var found = Contacts(c => c.SimpleSearch(1, "GREEN")).Single();
      Assert.Equal((301, "Grace Green", "Contact", "GG1", 301), (found.ProfileId, found.ContactName, found.ContactCategory, found.ContactId, found.OwnerProfileId));
      // The extended search also carries the address, so the city and ZIP come from profile 302's
      // Address row. Its ProfileTypeID 4 is expected to come back as the category name shown.
      var harbor = Contacts(c => c.SimpleSearchExt(1, "harbor")).Single();
      Assert.Equal((302, "Insurance Company", "Portland", "04101"), (harbor.ProfileId, harbor.ContactCategory, harbor.City, harbor.ZipCode));
      // The import for "gr" returns only contact 301, with its email and mobile number taken from
      // its RollodexMethod rows.
      var imported = Contacts(c => c.ImportContacts(1, "gr")).Single();
      Assert.Equal((301, "grace@green.example", "5554445555"), (imported.ProfileId, imported.Email1, imported.MobilePhone));
      // The extension 7 stored in Ext is appended to the primary phone after " x".
      Assert.Equal("5552223333 x7", imported.PrimaryPhone);
    }

    [Fact]
    public void CreateNewContactMakesAContactThatTheNextSearchFinds()
    {
      var profile = new Profile { EntityID = 1, ProfileStatusID = 1, ActiveInd = true, FName = "Olive", LName = "Oakes", SortName = "OAKES, OLIVE",
        Code = "OO1", ProfileTypeID = 3, Email = "olive@oakes.example" };
      Assert.True(Contacts(c => c.CreateNewContact(profile)));
      // The service stores the first name as the name and drops the last name; the sort name holds it.
      var found = Contacts(c => c.SimpleSearch(1, "oakes")).Single();
      Assert.Equal(("OAKES, OLIVE", "OO1", "Contact"), (found.SortName, found.ContactId, found.ContactCategory));
      // Import also matches an email prefix and finds the same new profile as the name search.
      Assert.Equal(found.ProfileId, Contacts(c => c.ImportContacts(1, "olive@")).Single().ProfileId);
      // The new profile sets no birth date, so DOB is expected to stay null.
      Assert.Equal(DBNull.Value, BirthDate(found.ProfileId));
    }

    [Fact]
    public void IndividualSearchesAndImportFindTheMatchingIndividualsWithWhomTheyBelongTo()
    {
      // Individual 401 is owned through ClientIndividual, so its type is CI and its owner is
      // client 101.
      Assert.Equal(("CI", 101, "Ivy Ives"), Individuals(c => c.SimpleSearch(1, "IVES")).Select(r => (r.ContactType, r.OwnerProfileId, r.IndividualName)).Single());
      // The extended search matches an email in any case. Profile 402 belongs to contact 301
      // through ContactIndividual, so it reports KI.
      Assert.Equal((402, "KI", 301), Individuals(c => c.SimpleSearchExt(1, "ned@GREEN")).Select(r => (r.ProfileId, r.ContactType, r.OwnerProfileId)).Single());
      var imported = Individuals(c => c.ImportContacts(1, "nash")).Single();
      Assert.Equal((402, "ned@green.example"), (imported.ProfileId, imported.Email1));
      Assert.Equal("5556667777", imported.BuisnessPhone);
    }

    [Fact]
    public void CreateNewIndividualLinksTheIndividualToItsClientOrContact()
    {
      var kit = new Profile { EntityID = 1, ActiveInd = true, FName = "Kit", LName = "Kerr", SortName = "KERR, KIT", ProfileTypeID = 5, Email = "kit@kerr.example" };
      // Owner 101 is a client, so the link is checked through the Clients service's list of that
      // client's individuals, together with the relation given.
      Assert.True(Individuals(c => c.CreateNewIndividual(kit, "Spouse", 101, true)));
      Assert.Contains(("Kit Kerr", "Spouse"), BackEnd.Call<IClients, ClientIndividualList>("Clients", @"crmcontacts\ann", c => c.GetClientIndividuals(1, 101))
        .Select(i => (i.Name, i.Relation)));
      var lou = new Profile { EntityID = 1, ActiveInd = true, FName = "Lou", LName = "Lamb", SortName = "LAMB, LOU", ProfileTypeID = 5 };
      // The same call with contact 301 as owner makes a contact link, which the search then
      // reports as KI.
      Assert.True(Individuals(c => c.CreateNewIndividual(lou, "Partner", 301, true)));
      var lamb = Individuals(c => c.SimpleSearch(1, "lamb")).Single();
      Assert.Equal(("KI", 301), (lamb.ContactType, lamb.OwnerProfileId));
      Assert.Equal(DBNull.Value, BirthDate(lamb.ProfileId));
    }
  }
}
