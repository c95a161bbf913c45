/*
 * Loads the XSETWorkCompRateState rows for one XSet header into an XSetTable of
 * WorkCompRateStateRow. Load runs a query filtered by the header ID through the supplied CDatabase
 * and resolves each column's ordinal once. It then copies each row into a new
 * WorkCompRateStateRow, appending rows in the order the reader returns them.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class WorkCompRateStateLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns an empty table, not null, when the header has no rate-state rows, because the
        /// read loop simply never runs.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var workCompRateStates = new XSetTable<WorkCompRateStateRow>();

            // Twenty columns are selected, and each one has a matching GetOrdinal call below;
            // adding or dropping a column means changing the query, the ordinal lookups and the
            // initializer together.
            var cmd = new SqlCommand(@"SELECT XSetID, RefXSetID, LinkInd, AnniversaryRtgDt, DepositAmt, GoverningClsCd, LenRetroRtgPlan, NAICCd, NCCIIDNo, ParticipatingPlanDescCd, ParticipatingPlanInd, RetroRtgPlanCd, SafetyGrpInd, StateCd, TotalPayrollAmt, RatingBureauId, EmployerId, EstAnnPremAmt, EstTotalAnnPremAmt, CoinsLimit
                FROM XSETWorkCompRateState
                WHERE XSETHeaderID = @XSETHeaderID");

            // The header ID is bound as an Int parameter, so it never becomes part of the command
            // text.
            SqlParameter xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParam.Value = xsetHeaderID;

            // Disposing the reader through using also covers the case where a getter throws
            // partway through; the half-built table is then discarded along with the exception.
            using (var reader = database.ExecuteReader(cmd))
            {
                // Looking the ordinals up once keeps name resolution out of the per-row loop.
                var xsetIDIndex = reader.GetOrdinal("XSetID");
                var refXsetIDIndex = reader.GetOrdinal("RefXSetID");
                var linkIndIndex = reader.GetOrdinal("LinkInd");
                var anniversaryRtgDtIndex = reader.GetOrdinal("AnniversaryRtgDt");
                var depositAmtIndex = reader.GetOrdinal("DepositAmt");
                var govClsCdIndex = reader.GetOrdinal("GoverningClsCd");
                var lenRetroRtgPlanIndex = reader.GetOrdinal("LenRetroRtgPlan");
                var naicCdIndex = reader.GetOrdinal("NAICCd");
                var nccIidNoIndex = reader.GetOrdinal("NCCIIDNo");
                var ppdCdIndex = reader.GetOrdinal("ParticipatingPlanDescCd");
                var ppiIndIndex = reader.GetOrdinal("ParticipatingPlanInd");
                var retroRtgPlanCdIndex = reader.GetOrdinal("RetroRtgPlanCd");
                var safetyGrpIndIndex = reader.GetOrdinal("SafetyGrpInd");
                var stateCdIndex = reader.GetOrdinal("StateCd");
                var totPayrollAmtIndex = reader.GetOrdinal("TotalPayrollAmt");
                var ratingBureauIdIndex = reader.GetOrdinal("RatingBureauId");
                var employerIdIndex = reader.GetOrdinal("EmployerId");
                var estAnnPremAmtIndex = reader.GetOrdinal("EstAnnPremAmt");
                var estTotAnnPremAmtIndex = reader.GetOrdinal("EstTotalAnnPremAmt");
                var coinsLimitIndex = reader.GetOrdinal("CoinsLimit");

                while (reader.Read())
                {
                    // Each getter has to agree with its property's type: AnniversaryRtgDt is read
                    // as a nullable DateTime, NCCIIDNo as a nullable decimal rather than a string,
                    // and CoinsLimit as a nullable Int16. XSetID alone uses plain GetInt32, so it
                    // is the one value treated as required.
                    var workCompRateState = new WorkCompRateStateRow
                    {
                        XSetID = reader.GetInt32(xsetIDIndex),
                        RefXSetID = reader.GetNullableInt32(refXsetIDIndex),
                        LinkInd = reader.GetNullableInt32(linkIndIndex),
                        AnniversaryRtgDt = reader.GetNullableDateTime(anniversaryRtgDtIndex),
                        DepositAmt = reader.GetNullableDecimal(depositAmtIndex),
                        GoverningClsCd = reader.GetDefaultableString(govClsCdIndex),
                        LenRetroRtgPlan = reader.GetNullableInt32(lenRetroRtgPlanIndex),
                        NAICCd = reader.GetDefaultableString(naicCdIndex),
                        NCCIIDNo = reader.GetNullableDecimal(nccIidNoIndex),
                        ParticipatingPlanDescCd = reader.GetDefaultableString(ppdCdIndex),
                        ParticipatingPlanInd = reader.GetDefaultableString(ppiIndIndex),
                        RetroRtgPlanCd = reader.GetDefaultableString(retroRtgPlanCdIndex),
                        SafetyGrpInd = reader.GetDefaultableString(safetyGrpIndIndex),
                        StateCd = reader.GetDefaultableString(stateCdIndex),
                        TotalPayrollAmt = reader.GetNullableDecimal(totPayrollAmtIndex),
                        RatingBureauId = reader.GetDefaultableString(ratingBureauIdIndex),
                        EmployerId = reader.GetDefaultableString(employerIdIndex),
                        EstAnnPremAmt = reader.GetNullableDecimal(estAnnPremAmtIndex),
                        EstTotalAnnPremAmt = reader.GetNullableDecimal(estTotAnnPremAmtIndex),
                        CoinsLimit = reader.GetNullableInt16(coinsLimitIndex)
                    };

                    // Rows are kept in reader order; the query has no ORDER BY, so that order is
                    // whatever the database returns.
                    workCompRateStates.Add(workCompRateState);
                }
            }

            return workCompRateStates;
        }
    }
}
