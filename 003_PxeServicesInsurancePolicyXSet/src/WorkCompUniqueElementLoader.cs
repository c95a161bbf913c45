/*
 * Reads the XSETWorkCompUniqueElement rows for one XSet header and returns them as an XSetTable of
 * WorkCompUniqueElementRow. Load issues one parameterized SELECT through the CDatabase it is
 * handed, caches the ordinal of each of the forty columns, and then maps each row onto a new
 * WorkCompUniqueElementRow. It adds each mapped row to the table, and the filled table is the
 * return value.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Like the other XSet loaders, this overrides XSetTableLoaderBase.Load, so any code that works
    /// through the base type can fetch this table without knowing its row class.
    /// </summary>
    public class WorkCompUniqueElementLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// The only input that shapes the query is xsetHeaderID; the database handle only executes
        /// the command. No matching rows yields an empty table rather than null.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var workCompUniqueElements = new XSetTable<WorkCompUniqueElementRow>();

            // The query selects forty columns, and unlike the rate-class and rate-state queries it
            // has no reference-ID column, only XSetID and LinkInd ahead of the data columns. The
            // SELECT list, the ordinal lookups and the initializer must be kept aligned by name.
            var cmd = new SqlCommand(@"SELECT XSetID, LinkInd, TaxLiensBankruptcyInd, EstmAnnRevenue, WorkFromHomeInd, LeaseEmpInd, LaborInterchangeInd, HazardousMaterialInd, EmpHealthPlanInd, DeclinedCancInd, PreEPInd, SponsoredAthleticsInd, EmpTravelInd, HandicappedEmpInd, VolunteerDLInd, PartTimeSeasonalInd, EmpOver60Ind, Under16orOver50Ind, GrpTransportationInd, SafetyProgramInd, WorkDoneWithoutCertInd, SubContractorsUsedInd, OtherBusinessTypesInd, BargeVesselDockInd, UndergroundOrAbove15Ind, AircraftWCEInd, MaxPayrollStateCd, PreviousCovCd, NumInsCo, NonNCCIStatesInd, ExpRateRiskInd, ParticipatingInd, PredecessorCompanies, OwnershipInterest, OwnOtherBusInd, OwnMajorityIntInd, RelatedBusinesses, RelatedInsurance, NoExpModFacReason, PEOLeaseCoInd
                FROM XSETWorkCompUniqueElement
                WHERE XSETHeaderID = @XSETHeaderID");

            // The header ID is bound as a typed Int parameter and is not concatenated into the SQL
            // string.
            SqlParameter xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParam.Value = xsetHeaderID;

            // Wrapping the reader in using closes it whether the loop completes or a getter throws
            // midway. In the failing case nothing is returned and the exception reaches the
            // caller.
            using (var reader = database.ExecuteReader(cmd))
            {
                // All forty ordinals are looked up once before the loop. A name that does not
                // match a selected column fails here, before any row is mapped. The local variable
                // names only label these positions: taxLienBankruptyIndIndex, for example, holds
                // the ordinal of TaxLiensBankruptcyInd, and a misspelling in a local variable has
                // no effect on the lookup.
                var xsetIdIndex = reader.GetOrdinal("XSetID");
                var linkIndIndex = reader.GetOrdinal("LinkInd");
                var taxLienBankruptyIndIndex = reader.GetOrdinal("TaxLiensBankruptcyInd");
                var estmAnnRevenueIndex = reader.GetOrdinal("EstmAnnRevenue");
                var workFromHomeIndIndex = reader.GetOrdinal("WorkFromHomeInd");
                var leaseEmpIndIndex = reader.GetOrdinal("LeaseEmpInd");
                var laborInterchangeIndIndex = reader.GetOrdinal("LaborInterchangeInd");
                var hazardousMaterialIndIndex = reader.GetOrdinal("HazardousMaterialInd");
                var empHealthPlanIndIndex = reader.GetOrdinal("EmpHealthPlanInd");
                var declinedCancIndIndex = reader.GetOrdinal("DeclinedCancInd");
                var preEpIndIndex = reader.GetOrdinal("PreEPInd");
                var sponsoredAthleticsIndIndex = reader.GetOrdinal("SponsoredAthleticsInd");
                var empTravelIndIndex = reader.GetOrdinal("EmpTravelInd");
                var handicappedEmpIndIndex = reader.GetOrdinal("HandicappedEmpInd");
                var volunteerDlIndIndex = reader.GetOrdinal("VolunteerDLInd");
                var partTimeSeasonalIndIndex = reader.GetOrdinal("PartTimeSeasonalInd");
                var empOver60IndIndex = reader.GetOrdinal("EmpOver60Ind");
                var under16orOver50IndIndex = reader.GetOrdinal("Under16orOver50Ind");
                var grpTransportationIndIndex = reader.GetOrdinal("GrpTransportationInd");
                var safetyProgramIndIndex = reader.GetOrdinal("SafetyProgramInd");
                var workDoneWithoutCertIndIndex = reader.GetOrdinal("WorkDoneWithoutCertInd");
                var subContractorsUsedIndIndex = reader.GetOrdinal("SubContractorsUsedInd");
                var otherBusinessTypesIndIndex = reader.GetOrdinal("OtherBusinessTypesInd");
                var bargeVesselDockIndIndex = reader.GetOrdinal("BargeVesselDockInd");
                var undergroundOrAbove15IndIndex = reader.GetOrdinal("UndergroundOrAbove15Ind");
                var aircraftWceIndIndex = reader.GetOrdinal("AircraftWCEInd");
                var maxPayrollStateCdIndex = reader.GetOrdinal("MaxPayrollStateCd");
                var previousCovCdIndex = reader.GetOrdinal("PreviousCovCd");
                var numInsCoIndex = reader.GetOrdinal("NumInsCo");
                var nonNccIStatesIndIndex = reader.GetOrdinal("NonNCCIStatesInd");
                var expRateRiskIndIndex = reader.GetOrdinal("ExpRateRiskInd");
                var participatingIndIndex = reader.GetOrdinal("ParticipatingInd");
                var predecessorCompaniesIndex = reader.GetOrdinal("PredecessorCompanies");
                var ownershipInterestIndex = reader.GetOrdinal("OwnershipInterest");
                var ownOtherBusIndIndex = reader.GetOrdinal("OwnOtherBusInd");
                var ownMajorityIntIndIndex = reader.GetOrdinal("OwnMajorityIntInd");
                var relatedBusinessesIndex = reader.GetOrdinal("RelatedBusinesses");
                var relatedInsuranceIndex = reader.GetOrdinal("RelatedInsurance");
                var noExpModFacReasonIndex = reader.GetOrdinal("NoExpModFacReason");
                var peoLeaseCoIndIndex = reader.GetOrdinal("PEOLeaseCoInd");

                // Each pass of the loop maps exactly one row; the table ends up with as many
                // entries as the query returned, with no filtering or de-duplication.
                while (reader.Read())
                {
                    // Most of these columns are indicator or code strings read through
                    // GetDefaultableString. Only four values use other getters: XSetID through
                    // plain GetInt32, which makes it the one required value, LinkInd and
                    // EstmAnnRevenue as nullable ints, and NumInsCo as a nullable Int16. A change
                    // to a column's SQL type has to be matched by a change to its getter and to
                    // the row property's type.
                    var uniqueElement = new WorkCompUniqueElementRow
                    {
                        XSetID = reader.GetInt32(xsetIdIndex),
                        LinkInd = reader.GetNullableInt32(linkIndIndex),
                        TaxLiensBankruptcyInd = reader.GetDefaultableString(taxLienBankruptyIndIndex),
                        EstmAnnRevenue = reader.GetNullableInt32(estmAnnRevenueIndex),
                        WorkFromHomeInd = reader.GetDefaultableString(workFromHomeIndIndex),
                        LeaseEmpInd = reader.GetDefaultableString(leaseEmpIndIndex),
                        LaborInterchangeInd = reader.GetDefaultableString(laborInterchangeIndIndex),
                        HazardousMaterialInd = reader.GetDefaultableString(hazardousMaterialIndIndex),
                        EmpHealthPlanInd = reader.GetDefaultableString(empHealthPlanIndIndex),
                        DeclinedCancInd = reader.GetDefaultableString(declinedCancIndIndex),
                        PreEPInd = reader.GetDefaultableString(preEpIndIndex),
                        SponsoredAthleticsInd = reader.GetDefaultableString(sponsoredAthleticsIndIndex),
                        EmpTravelInd = reader.GetDefaultableString(empTravelIndIndex),
                        HandicappedEmpInd = reader.GetDefaultableString(handicappedEmpIndIndex),
                        VolunteerDLInd = reader.GetDefaultableString(volunteerDlIndIndex),
                        PartTimeSeasonalInd = reader.GetDefaultableString(partTimeSeasonalIndIndex),
                        EmpOver60Ind = reader.GetDefaultableString(empOver60IndIndex),
                        Under16orOver50Ind = reader.GetDefaultableString(under16orOver50IndIndex),
                        GrpTransportationInd = reader.GetDefaultableString(grpTransportationIndIndex),
                        SafetyProgramInd = reader.GetDefaultableString(safetyProgramIndIndex),
                        WorkDoneWithoutCertInd = reader.GetDefaultableString(workDoneWithoutCertIndIndex),
                        SubContractorsUsedInd = reader.GetDefaultableString(subContractorsUsedIndIndex),
                        OtherBusinessTypesInd = reader.GetDefaultableString(otherBusinessTypesIndIndex),
                        BargeVesselDockInd = reader.GetDefaultableString(bargeVesselDockIndIndex),
                        UndergroundOrAbove15Ind = reader.GetDefaultableString(undergroundOrAbove15IndIndex),
                        AircraftWCEInd = reader.GetDefaultableString(aircraftWceIndIndex),
                        MaxPayrollStateCd = reader.GetDefaultableString(maxPayrollStateCdIndex),
                        PreviousCovCd = reader.GetDefaultableString(previousCovCdIndex),
                        NumInsCo = reader.GetNullableInt16(numInsCoIndex),
                        NonNCCIStatesInd = reader.GetDefaultableString(nonNccIStatesIndIndex),
                        ExpRateRiskInd = reader.GetDefaultableString(expRateRiskIndIndex),
                        ParticipatingInd = reader.GetDefaultableString(participatingIndIndex),
                        PredecessorCompanies = reader.GetDefaultableString(predecessorCompaniesIndex),
                        OwnershipInterest = reader.GetDefaultableString(ownershipInterestIndex),
                        OwnOtherBusInd = reader.GetDefaultableString(ownOtherBusIndIndex),
                        OwnMajorityIntInd = reader.GetDefaultableString(ownMajorityIntIndIndex),
                        RelatedBusinesses = reader.GetDefaultableString(relatedBusinessesIndex),
                        RelatedInsurance = reader.GetDefaultableString(relatedInsuranceIndex),
                        NoExpModFacReason = reader.GetDefaultableString(noExpModFacReasonIndex),
                        PEOLeaseCoInd = reader.GetDefaultableString(peoLeaseCoIndIndex)
                    };

                    // Rows are appended in the order the reader yields them; the query has no
                    // ORDER BY, so callers should not rely on a particular sequence.
                    workCompUniqueElements.Add(uniqueElement);
                }
            }

            // The table is returned only after the reader has been disposed, so nothing in it
            // depends on the open connection.
            return workCompUniqueElements;
        }
    }
}
