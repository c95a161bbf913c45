/*
 * Checks the policy service and the legacy engine call against an agency seeded with four
 * policies. The policies belong to three client profiles across two entities, and all are written
 * by company profile 500. Tracking row 100 is the only one linked to an XSET header, whose policy
 * and vehicle rows GetPolicy is expected to return. The code-list test writes its code rows into
 * the system database, not the agency's.
 */
using System.Linq;
using System.Text;
using PxeServices.Insurance;
using PxeServices.Insurance.Policy.XSet;
using PxeServices.PxeSystem;
using Xunit;

namespace Backend.Tests
{
  public class PoliciesTests
  {
    public PoliciesTests()
    {
      BackEnd.CreateAgency("policysvc").Execute(@"
        INSERT INTO Profile (ProfileID, EntityID, FName, SortName) VALUES (3, 1, 'Acme Corp', 'ACME'), (4, 1, 'Zed Ltd', NULL),
          (5, 2, 'Acme West', NULL), (500, NULL, 'Northwind Mutual', NULL);
        INSERT INTO CompanyNAIC (CompanyNAICID, ProfileID) VALUES (7, 500);
        INSERT INTO Policy (PolicyID, CompanyNAICID, ProfileID, PolicyNo, LOBCode, Status, Producer_EmployeeID) VALUES
          (70, 7, 3, 'PA-1001', 'AUTOP', 'Active', 11), (71, 7, 3, 'HO-2002', 'HOME', 'Active', NULL),
          (72, 7, 4, 'PA-3003', 'AUTOP', 'Active', NULL), (73, 7, 5, 'PA-4004', 'AUTOP', 'Active', NULL);
        INSERT INTO XSETHeader (XSETHeaderID, LOB, CompanyID, ControllingStateCd, LOBType, LastXSETID) VALUES (1, 'AUTOP', 'NWM', 'OH', 'P', 41);
        INSERT INTO PolTracking (PolTrackingID, PolicyID, XsetHeaderID, EffDt, ExpDt, PremiumAmt) VALUES
          (99, 70, NULL, '2025-03-01', '2026-03-01', 1000), (100, 70, 1, '2026-03-01', '2027-03-01', 1234.56),
          (101, 71, NULL, '2026-05-01', '2027-05-01', 800), (102, 72, NULL, '2026-01-01', '2027-01-01', 50),
          (103, 73, NULL, '2026-01-01', '2027-01-01', 50);
        INSERT INTO XSETPolicyInfo (XSETHeaderID, XSetID, PolicyNo, EffDt, CurTermAmt) VALUES (1, 1, 'PA-1001', '2026-03-01', 1234.56);
        INSERT INTO XSETVehicleInfo (XSETHeaderID, XSetID, RefXSETID, ModelYr, VIN) VALUES (1, 2, 1, 2024, '1FTFW1E50NFA00001'), (1, 3, 1, 2019, NULL);");
    }

    [Fact]
    public void SimpleSearchFindsTheEntitysPoliciesByNumberOrClientName()
    {
      // The search is limited to entity 1, so policy 73 of profile 5 in entity 2 is not returned
      // even though its name matches.
      var byName = BackEnd.Call<IPolicies, PolicySearchResultList>("Policies", @"policysvc\ann", p => p.SimpleSearch(1, "acme"));
      Assert.Equal(new[] { "HO-2002", "PA-1001" }, byName.Select(r => r.PolicyNo));
      var auto = byName[1];
      // Policy 70 has two tracking rows, and the later term, row 100, supplies the tracking ID and
      // premium. The producer is employee 11, and no CSR is set.
      Assert.Equal(new object[] { 70, 100, "ACME", "Acme Corp", "AUTOP", "Active", 1234.56m, "Ann Archer", null, "Northwind Mutual", 3 },
        new object[] { auto.PolicyID, auto.PolTrackingID, auto.SortName, auto.ClientName, auto.LOBCd, auto.PolicyStatus, auto.PremiumAmt,
          auto.Producer, auto.CSR, auto.Company, auto.ClientProfileID });
      Assert.Equal(2026, auto.EffDt.Year);
      // A fragment of the policy number matches too, and PA-4004 is again left out as entity 2's.
      var byNumber = BackEnd.Call<IPolicies, PolicySearchResultList>("Policies", @"policysvc\ann", p => p.SimpleSearch(1, "PA-"));
      Assert.Equal(new[] { "PA-1001", "PA-3003" }, byNumber.Select(r => r.PolicyNo));
    }

    [Fact]
    public void GetPolicyReturnsTheWholePolicyWithItsRowsAndWritingCompany()
    {
      // Fetches by tracking ID 100. The writing company name comes from the profile behind the
      // policy's CompanyNAIC row.
      var policy = BackEnd.Call<IPolicies, PxeServices.Insurance.Policy.Policy>("Policies", @"policysvc\ann", p => p.GetPolicy(100));
      Assert.Equal("Northwind Mutual", policy.WritingCompanyName);
      Assert.Equal("OH", policy.XSetData.ControllingStateCd);
      Assert.Equal("PA-1001", policy.XSetData.Tables.OfType<XSetTable<PolicyInfoRow>>().Single().Rows.Single().PolicyNo);
      var vehicles = policy.XSetData.Tables.OfType<XSetTable<VehicleInfoRow>>().Single().Rows;
      Assert.Equal(new int?[] { 2024, 2019 }, vehicles.OrderBy(v => v.XSetID).Select(v => v.ModelYr));
      // The header's line is AUTOP, so no dwelling table is expected at all.
      Assert.Empty(policy.XSetData.Tables.OfType<XSetTable<DwellRow>>());
    }

    [Fact]
    public void GetCodeListGivesALinesCodesWithTheStatesOverridesInTheirPlace()
    {
      // Deleting codes 9001 and 9002 first keeps reruns from adding duplicate rows to these system
      // tables.
      BackEnd.DBSys.Execute(@"
        DELETE FROM POLLOBCode WHERE POLCodeNameID IN (9001, 9002); DELETE FROM POLCode WHERE POLCodeNameID IN (9001, 9002);
        INSERT INTO POLLOBCode (LOBCd, POLCodeNameID, Alias) VALUES ('AUTOP', 9001, 'BodyType'), ('HOME', 9002, 'BodyType');
        INSERT INTO POLCode (POLCodeNameID, SISCode, Seq, Description, OverrideInd, StateCd) VALUES
          (9001, 'TR', 2, 'Truck', NULL, NULL), (9001, 'SD', 1, 'Sedan', NULL, NULL), (9001, 'VN', 3, 'Van', NULL, 'OH'),
          (9001, 'TR', 7, 'Pickup', 'O', 'IN'), (9001, 'SD', 8, 'Saloon', 'O', 'OH'), (9002, 'LG', 1, 'Log home', NULL, NULL);");
      var codes = BackEnd.Call<IPolicies, CodeDescriptionList>("Policies", @"policysvc\ann", p => p.GetCodeList("AUTOP", "IN", "BodyType"));
      // For state IN, Sedan keeps its base row, and Truck is replaced by the IN override Pickup
      // with that override's sequence 7. Van is only for OH, the OH override Saloon does not
      // apply, and code 9002 belongs to the HOME line.
      Assert.Equal(new[] { "1 SD Sedan", "7 TR Pickup" }, codes.Select(c => c.Sequence + " " + c.Code + " " + c.Description));
    }

    [Fact]
    public void CallLegacyProcReturnsTheEnginesAnswer()
    {
      // No user is passed. The request is a command line followed by an argument, and the answer
      // is expected to start with "OK " and end with the argument on its own line.
      var answer = BackEnd.Call<ILegacy, byte[]>("Legacy", null, l => l.CallLegacyProc(Encoding.UTF8.GetBytes("Echo\nhello")));
      Assert.Matches("^OK .+\nhello$", Encoding.UTF8.GetString(answer));
    }
  }
}
