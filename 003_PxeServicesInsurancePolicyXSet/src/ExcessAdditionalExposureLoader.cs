/*
 * Loads XSETExcessAdditionalExposure rows for one header into ExcessAdditionalExposureRow objects.
 * Load issues a single parameterized SELECT of twenty-two columns and resolves each column's
 * ordinal once. For every record it builds a row by calling a type-specific getter per column,
 * then appends the row to the XSetTable it returns. XSetID is the only value read with a
 * non-nullable getter; keys, amounts, counts and codes go through nullable or defaultable helpers.
 * With no matching rows the returned table is empty.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using PxeServices;
    using SISNetUtilities;
    using System.Data;
    using System.Data.SqlClient;

    public class ExcessAdditionalExposureLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The table is allocated up front, so the method returns a table, never null, even
            // when the query matches nothing.
            XSetTable<ExcessAdditionalExposureRow> table = new XSetTable<ExcessAdditionalExposureRow>();

            //
            // Load rows from database
            //
            var command = new SqlCommand(
@"SELECT XSetID, LinkInd, RefXSETID, PKGRefXSETID, AdvtMediaUsedCd, AdvertisingCostAmt, EmpLiabSubjectToCd, NumDoctors, NumNurses, NumHospitalBeds, EPANo, PollutionCovCd, GrsSaleLastYr, GrsSaleLast2Yrs, GrsSaleLast3Yrs, NumStories, NumUnits, NumSwimmingPools, NumDivingBoards, ContractorJobsPerformed, ContractorAgreement, ProtectiveLiabDesc
                FROM XSETExcessAdditionalExposure
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header id is bound as a typed Int and is the only input to the query.
            var idParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            idParam.Value = xsetHeaderID;

            using (var r = database.ExecuteReader(command))
            {
                // Twenty-two ordinals, one per selected column, are resolved before the first
                // Read; adding a column means adding it to the SELECT, here and in the row copy
                // below, together.
                int xsetID                      = r.GetOrdinal("XSetID");
                int linkInd                     = r.GetOrdinal("LinkInd");
                int refXSETID                   = r.GetOrdinal("RefXSETID");
                int pKGRefXSETID                = r.GetOrdinal("PKGRefXSETID");
                int advtMediaUsedCd             = r.GetOrdinal("AdvtMediaUsedCd");
                int advertisingCostAmt          = r.GetOrdinal("AdvertisingCostAmt");
                int empLiabSubjectToCd          = r.GetOrdinal("EmpLiabSubjectToCd");
                int numDoctors                  = r.GetOrdinal("NumDoctors");
                int numNurses                   = r.GetOrdinal("NumNurses");
                int numHospitalBeds             = r.GetOrdinal("NumHospitalBeds");
                int ePANo                       = r.GetOrdinal("EPANo");
                int pollutionCovCd              = r.GetOrdinal("PollutionCovCd");
                int grsSaleLastYr               = r.GetOrdinal("GrsSaleLastYr");
                int grsSaleLast2Yrs             = r.GetOrdinal("GrsSaleLast2Yrs");
                int grsSaleLast3Yrs             = r.GetOrdinal("GrsSaleLast3Yrs");
                int numStories                  = r.GetOrdinal("NumStories");
                int numUnits                    = r.GetOrdinal("NumUnits");
                int numSwimmingPools            = r.GetOrdinal("NumSwimmingPools");
                int numDivingBoards             = r.GetOrdinal("NumDivingBoards");
                int contractorJobsPerformed     = r.GetOrdinal("ContractorJobsPerformed");
                int contractorAgreement         = r.GetOrdinal("ContractorAgreement");
                int protectiveLiabDesc          = r.GetOrdinal("ProtectiveLiabDesc");

                while (r.Read())
                {
                    var row = new ExcessAdditionalExposureRow();
                    // A NULL XSetID makes GetInt32 throw, ending the load with the reader disposed
                    // by the using block.
                    row.XSetID                  = r.GetInt32(xsetID);
                    row.LinkInd                 = r.GetNullableInt32(linkInd);
                    row.RefXSETID               = r.GetNullableInt32(refXSETID);
                    row.PKGRefXSETID            = r.GetNullableInt32(pKGRefXSETID);
                    row.AdvtMediaUsedCd         = r.GetDefaultableString(advtMediaUsedCd);
                    // Advertising cost and the three gross sales figures are decimals, while the
                    // staff, bed, unit, pool and diving board counts are Int32.
                    row.AdvertisingCostAmt      = r.GetNullableDecimal(advertisingCostAmt);
                    row.EmpLiabSubjectToCd      = r.GetDefaultableString(empLiabSubjectToCd);
                    row.NumDoctors              = r.GetNullableInt32(numDoctors);
                    row.NumNurses               = r.GetNullableInt32(numNurses);
                    row.NumHospitalBeds         = r.GetNullableInt32(numHospitalBeds);
                    row.EPANo                   = r.GetDefaultableString(ePANo);
                    row.PollutionCovCd          = r.GetDefaultableString(pollutionCovCd);
                    row.GrsSaleLastYr           = r.GetNullableDecimal(grsSaleLastYr);
                    row.GrsSaleLast2Yrs         = r.GetNullableDecimal(grsSaleLast2Yrs);
                    row.GrsSaleLast3Yrs         = r.GetNullableDecimal(grsSaleLast3Yrs);
                    // NumStories is read as a nullable decimal, not Int32 like the other counts,
                    // so its column must be a decimal type for this getter to succeed.
                    row.NumStories              = r.GetNullableDecimal(numStories);
                    row.NumUnits                = r.GetNullableInt32(numUnits);
                    row.NumSwimmingPools        = r.GetNullableInt32(numSwimmingPools);
                    row.NumDivingBoards         = r.GetNullableInt32(numDivingBoards);
                    // The two contractor fields and ProtectiveLiabDesc are read through the same
                    // defaultable string helper as the code columns.
                    row.ContractorJobsPerformed = r.GetDefaultableString(contractorJobsPerformed);
                    row.ContractorAgreement     = r.GetDefaultableString(contractorAgreement);
                    row.ProtectiveLiabDesc      = r.GetDefaultableString(protectiveLiabDesc);
                    
                    // Appending happens only after every column is copied, so the table never
                    // holds a partly filled row.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
