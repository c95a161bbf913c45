/*
 * Tests PolicyLoader directly against a bare test database, without a service in between. The
 * constructor seeds two XSET headers, each reached from a tracking row: an auto header with policy
 * and vehicle rows, and a home header with policy, address, dwelling and residence rows. The
 * second test uses reflection to check that every table loader type is named in PolicyLOBTable and
 * returns no rows for a header that has none.
 */
using System;
using System.Linq;
using PhxLibS;
using PxeServices.Insurance;
using PxeServices.Insurance.Policy.XSet;
using SISNetUtilities;
using Xunit;

namespace Backend.Tests
{
  public class PolicyLoaderTests
  {
    private readonly CDatabase database;

    public PolicyLoaderTests()
    {
      // Creates the database, then opens it through CDBSecure, and the rows below go straight into
      // it.
      TestDatabase.Create("xsettest");
      database = CDBSecure.GetSecuredDatabase(TestDatabase.Server, "xsettest");
      database.Execute(@"
        INSERT INTO Profile (ProfileID, FName) VALUES (500, 'Northwind Mutual');
        INSERT INTO CompanyNAIC (CompanyNAICID, ProfileID) VALUES (7, 500);
        INSERT INTO Policy (PolicyID, CompanyNAICID) VALUES (70, 7), (71, 7);
        INSERT INTO XSETHeader (XSETHeaderID, LOB, CompanyID, ControllingStateCd, LOBType, LastXSETID)
          VALUES (1, 'AUTOP', 'NWM', 'OH', 'P', 41), (2, 'HOME', 'NWM', 'IN', 'P', 9);
        INSERT INTO PolTracking (PolTrackingID, PolicyID, XsetHeaderID) VALUES (100, 70, 1), (101, 71, 2);
        INSERT INTO XSETPolicyInfo (XSETHeaderID, XSetID, PolicyNo, EffDt, CurTermAmt, RenewalTerm)
          VALUES (1, 1, 'PA-1001', '2026-03-01', 1234.56, 12), (2, 1, 'HO-2002', '2026-05-01', NULL, NULL);
        INSERT INTO XSETVehicleInfo (XSETHeaderID, XSetID, RefXSETID, ModelYr, NumCylinders, CostNewAmt, VIN)
          VALUES (1, 2, 1, 2024, 6, 31999.99, '1FTFW1E50NFA00001'), (1, 3, 1, 2019, NULL, NULL, NULL);
        INSERT INTO XSETAddress (XSETHeaderID, XSetID, ParentXSETID, Addr1, City) VALUES (2, 2, 1, '12 Elm St', 'Gary');
        INSERT INTO XSETDwell (XSETHeaderID, XSetID, RefXSETID, NumFamilies, PurchaseDt, FireDistrictCd)
          VALUES (2, 3, 1, 2, '2001-07-15', 14.5);
        INSERT INTO XSETResidence (XSETHeaderID, XSetID, ParentXSETID) VALUES (2, 4, NULL);");
    }

    [Fact]
    public void LoadPolicyReadsTheHeaderTheCompanyAndTheRowsOfItsLineOfBusiness()
    {
      // Loads by tracking ID, which leads through the policy to the company profile and through
      // the header to its rows.
      var auto = PolicyLoader.LoadPolicy(database, 100);
      Assert.Equal("Northwind Mutual", auto.WritingCompanyName);
      Assert.Equal("NWM", auto.XSetData.CompanyID);
      Assert.Equal("OH", auto.XSetData.ControllingStateCd);
      Assert.Equal("P", auto.XSetData.LOBTypeCd);
      // LastId is expected to be one above the header's LastXSETID, so 41 becomes 42.
      Assert.Equal(42, auto.XSetData.LastId);
      var vehicles = auto.XSetData.Tables.OfType<XSetTable<VehicleInfoRow>>().Single().Rows.OrderBy(r => r.XSetID).ToList();
      Assert.Equal(new int?[] { 2024, 2019 }, vehicles.Select(v => v.ModelYr));
      Assert.Equal((byte?)6, vehicles[0].NumCylinders);
      Assert.Equal(31999.99m, vehicles[0].CostNewAmt);
      Assert.Null(vehicles[1].CostNewAmt);
      // A null VIN is expected to come back as an empty string, while null numbers such as
      // CostNewAmt stay null.
      Assert.Equal("", vehicles[1].VIN);
      var autoPolicy = auto.XSetData.Tables.OfType<XSetTable<PolicyInfoRow>>().Single().Rows.Single();
      Assert.Equal("PA-1001", autoPolicy.PolicyNo);
      Assert.Equal(new DateTime(2026, 3, 1), autoPolicy.EffDt);
      Assert.Equal(1234.56m, autoPolicy.CurTermAmt);
      // The auto header has no dwelling rows, so no dwelling table is expected, not even an empty
      // one.
      Assert.Empty(auto.XSetData.Tables.OfType<XSetTable<DwellRow>>());

      var home = PolicyLoader.LoadPolicy(database, 101);
      Assert.Equal("IN", home.XSetData.ControllingStateCd);
      var dwell = home.XSetData.Tables.OfType<XSetTable<DwellRow>>().Single().Rows.Single();
      Assert.Equal((byte?)2, dwell.NumFamilies);
      Assert.Equal(new DateTime(2001, 7, 15), dwell.PurchaseDt);
      Assert.Equal(14.5m, dwell.FireDistrictCd);
      Assert.Equal("Gary", home.XSetData.Tables.OfType<XSetTable<AddressRow>>().Single().Rows.Single().City);
      Assert.Equal(4, home.XSetData.Tables.OfType<XSetTable<ResidenceRow>>().Single().Rows.Single().XSetID);
      Assert.Null(home.XSetData.Tables.OfType<XSetTable<PolicyInfoRow>>().Single().Rows.Single().RenewalTerm);
      Assert.Empty(home.XSetData.Tables.OfType<XSetTable<VehicleInfoRow>>());
    }

    [Fact]
    public void EveryLoaderBelongsToALineOfBusinessAndLoadsItsTable()
    {
      var loaders = typeof(XSetTableLoaderBase).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(XSetTableLoaderBase))).ToList();
      // The count fixes the number of loader subclasses, so adding or removing a loader changes
      // this expectation.
      Assert.Equal(210, loaders.Count);
      using (var reader = database.ExecuteReader("SELECT DISTINCT LoaderType FROM PolicyLOBTable"))
      {
        // Range(0, 1000) with TakeWhile reads rows until Read returns false, at most 1000 of them,
        // and takes the loader name from each row.
        var named = Enumerable.Range(0, 1000).TakeWhile(_ => reader.Read()).Select(_ => reader.GetString(0)).ToList();
        Assert.Equal(loaders.Select(t => t.FullName).OrderBy(n => n), named.OrderBy(n => n));
      }
      foreach (var loader in loaders)
      {
        // Header 99 has no rows, so every loader must return a table with empty Rows. The dynamic
        // cast reaches Rows on whatever table type Load returns.
        Assert.Empty(((dynamic)((XSetTableLoaderBase)Activator.CreateInstance(loader)).Load(database, 99)).Rows);
      }
    }
  }
}
