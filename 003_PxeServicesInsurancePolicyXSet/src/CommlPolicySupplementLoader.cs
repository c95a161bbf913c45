/*
 * Loads every XSETCommlPolicySupplement row for one XSET header into a typed table of
 * CommlPolicySupplementRow objects. Load binds the header ID into a parameterised 34-column SELECT
 * and executes it through the supplied CDatabase. It resolves each ordinal once, then copies every
 * reader row into a new row object that it appends to the returned table.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Declares no fields, so each Load call is independent of any earlier one.
    /// </summary>
    public class CommlPolicySupplementLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Produces a new table per call. When the header has no supplement rows, the loop body
        /// never runs and the table comes back empty.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var rows = new XSetTable<CommlPolicySupplementRow>();

            // The names in this list must match the GetOrdinal strings below. The filter is on the
            // header key alone, and with no ORDER BY, row order is left to the server.
            var cmd =
                new SqlCommand(
                    @"SELECT XSetID, RefXSETID, LinkInd, AuditInd, RptPeriodCd, BusinessStartDt, CatastropheInd, CounterSignatureInd, OperationsDesc, GeneralLiabCd, NatureBusinessCd, SICCd, NumMembers, NumEmp, PolicyTcd, SubsidiariesCovNeededInd, FarmRanchTcd, LenInBusiness, AnnSalesAmt, TotalPayrollAmt, SelfInsInd, AuditFreqCd, ProposedRetroDt, CounterSignatureState, FstDollarDefenseInd, ControllingStateCd, SubsidiaryInd, ParentCompanyInd, SubsidiariesInd, FSProgramInd, FECTMatlInd, NAICSCd, ParentCompany, SignCoverageTCD
                FROM XSETCommlPolicySupplement
                WHERE XSETHeaderID = @XSETHeaderID");

            // The name must match @XSETHeaderID in the query text. The Int type matches the int
            // header ID.
            var headerIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIdParam.Value = xsetHeaderID;

            // The reader lives only inside this block and is disposed when it exits, normally or
            // through an exception.
            using (var reader = database.ExecuteReader(cmd))
            {
                // Ordinals are resolved once and reused for every row. They follow SELECT order:
                // XSetID is 0, RefXSETID 1, ParentCompany 32 and SignCoverageTCD 33. A name
                // missing from the result fails at its lookup, before any row is read.
                var OrdinalIndexOfXSetID = reader.GetOrdinal("XSetID");
                var OrdinalIndexOfRefXSETID = reader.GetOrdinal("RefXSETID");
                var OrdinalIndexOfLinkInd = reader.GetOrdinal("LinkInd");
                var OrdinalIndexOfAuditInd = reader.GetOrdinal("AuditInd");
                var OrdinalIndexOfRptPeriodCd = reader.GetOrdinal("RptPeriodCd");
                var OrdinalIndexOfBusinessStartDt = reader.GetOrdinal("BusinessStartDt");
                var OrdinalIndexOfCatastropheInd = reader.GetOrdinal("CatastropheInd");
                var OrdinalIndexOfCounterSignatureInd = reader.GetOrdinal("CounterSignatureInd");
                var OrdinalIndexOfOperationsDesc = reader.GetOrdinal("OperationsDesc");
                var OrdinalIndexOfGeneralLiabCd = reader.GetOrdinal("GeneralLiabCd");
                var OrdinalIndexOfNatureBusinessCd = reader.GetOrdinal("NatureBusinessCd");
                var OrdinalIndexOfSICCd = reader.GetOrdinal("SICCd");
                var OrdinalIndexOfNumMembers = reader.GetOrdinal("NumMembers");
                var OrdinalIndexOfNumEmp = reader.GetOrdinal("NumEmp");
                var OrdinalIndexOfPolicyTcd = reader.GetOrdinal("PolicyTcd");
                var OrdinalIndexOfSubsidiariesCovNeededInd = reader.GetOrdinal("SubsidiariesCovNeededInd");
                var OrdinalIndexOfFarmRanchTcd = reader.GetOrdinal("FarmRanchTcd");
                var OrdinalIndexOfLenInBusiness = reader.GetOrdinal("LenInBusiness");
                var OrdinalIndexOfAnnSalesAmt = reader.GetOrdinal("AnnSalesAmt");
                var OrdinalIndexOfTotalPayrollAmt = reader.GetOrdinal("TotalPayrollAmt");
                var OrdinalIndexOfSelfInsInd = reader.GetOrdinal("SelfInsInd");
                var OrdinalIndexOfAuditFreqCd = reader.GetOrdinal("AuditFreqCd");
                var OrdinalIndexOfProposedRetroDt = reader.GetOrdinal("ProposedRetroDt");
                // CounterSignatureState is a separate column from CounterSignatureInd and is read
                // as a string.
                var OrdinalIndexOfCounterSignatureState = reader.GetOrdinal("CounterSignatureState");
                var OrdinalIndexOfFstDollarDefenseInd = reader.GetOrdinal("FstDollarDefenseInd");
                var OrdinalIndexOfControllingStateCd = reader.GetOrdinal("ControllingStateCd");
                var OrdinalIndexOfSubsidiaryInd = reader.GetOrdinal("SubsidiaryInd");
                var OrdinalIndexOfParentCompanyInd = reader.GetOrdinal("ParentCompanyInd");
                var OrdinalIndexOfSubsidiariesInd = reader.GetOrdinal("SubsidiariesInd");
                var OrdinalIndexOfFSProgramInd = reader.GetOrdinal("FSProgramInd");
                var OrdinalIndexOfFECTMatlInd = reader.GetOrdinal("FECTMatlInd");
                var OrdinalIndexOfNAICSCd = reader.GetOrdinal("NAICSCd");
                // ParentCompany and ParentCompanyInd are distinct columns with distinct ordinals,
                // 32 and 27. Both are read as strings.
                var OrdinalIndexOfParentCompany = reader.GetOrdinal("ParentCompany");
                var OrdinalIndexOfSignCoverageTCD = reader.GetOrdinal("SignCoverageTCD");
        
                // Each Read moves to the next row. A false result ends the loop.
                while (reader.Read())
                {
                    var row = new CommlPolicySupplementRow();
                    // XSetID alone uses the plain GetInt32 of the data reader, with no nullable
                    // handling.
                    row.XSetID = reader.GetInt32(OrdinalIndexOfXSetID);
                    // RefXSETID and LinkInd are read as nullable integers, the same getter the
                    // parent/subsidiary loader uses for these two columns.
                    row.RefXSETID = reader.GetNullableInt32(OrdinalIndexOfRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(OrdinalIndexOfLinkInd);
                    row.AuditInd = reader.GetDefaultableString(OrdinalIndexOfAuditInd);
                    row.RptPeriodCd = reader.GetDefaultableString(OrdinalIndexOfRptPeriodCd);
                    // BusinessStartDt and ProposedRetroDt are this table's only date columns. Both
                    // are read through the nullable date helper.
                    row.BusinessStartDt = reader.GetNullableDateTime(OrdinalIndexOfBusinessStartDt);
                    row.CatastropheInd = reader.GetDefaultableString(OrdinalIndexOfCatastropheInd);
                    row.CounterSignatureInd = reader.GetDefaultableString(OrdinalIndexOfCounterSignatureInd);
                    row.OperationsDesc = reader.GetDefaultableString(OrdinalIndexOfOperationsDesc);
                    row.GeneralLiabCd = reader.GetDefaultableString(OrdinalIndexOfGeneralLiabCd);
                    row.NatureBusinessCd = reader.GetDefaultableString(OrdinalIndexOfNatureBusinessCd);
                    row.SICCd = reader.GetDefaultableString(OrdinalIndexOfSICCd);
                    // NumMembers, NumEmp and LenInBusiness are the integer columns after the link
                    // values. Each is copied as stored, with nothing totalled or derived.
                    row.NumMembers = reader.GetNullableInt32(OrdinalIndexOfNumMembers);
                    row.NumEmp = reader.GetNullableInt32(OrdinalIndexOfNumEmp);
                    row.PolicyTcd = reader.GetDefaultableString(OrdinalIndexOfPolicyTcd);
                    row.SubsidiariesCovNeededInd = reader.GetDefaultableString(OrdinalIndexOfSubsidiariesCovNeededInd);
                    row.FarmRanchTcd = reader.GetDefaultableString(OrdinalIndexOfFarmRanchTcd);
                    row.LenInBusiness = reader.GetNullableInt32(OrdinalIndexOfLenInBusiness);
                    // AnnSalesAmt and TotalPayrollAmt are the only decimal columns here. Neither
                    // is computed from the other.
                    row.AnnSalesAmt = reader.GetNullableDecimal(OrdinalIndexOfAnnSalesAmt);
                    row.TotalPayrollAmt = reader.GetNullableDecimal(OrdinalIndexOfTotalPayrollAmt);
                    row.SelfInsInd = reader.GetDefaultableString(OrdinalIndexOfSelfInsInd);
                    row.AuditFreqCd = reader.GetDefaultableString(OrdinalIndexOfAuditFreqCd);
                    row.ProposedRetroDt = reader.GetNullableDateTime(OrdinalIndexOfProposedRetroDt);
                    row.CounterSignatureState = reader.GetDefaultableString(OrdinalIndexOfCounterSignatureState);
                    row.FstDollarDefenseInd = reader.GetDefaultableString(OrdinalIndexOfFstDollarDefenseInd);
                    // Every indicator and code from here to the end is read as a string. The
                    // getter on each line, not the column name, decides the value type.
                    row.ControllingStateCd = reader.GetDefaultableString(OrdinalIndexOfControllingStateCd);
                    row.SubsidiaryInd = reader.GetDefaultableString(OrdinalIndexOfSubsidiaryInd);
                    row.ParentCompanyInd = reader.GetDefaultableString(OrdinalIndexOfParentCompanyInd);
                    row.SubsidiariesInd = reader.GetDefaultableString(OrdinalIndexOfSubsidiariesInd);
                    row.FSProgramInd = reader.GetDefaultableString(OrdinalIndexOfFSProgramInd);
                    row.FECTMatlInd = reader.GetDefaultableString(OrdinalIndexOfFECTMatlInd);
                    row.NAICSCd = reader.GetDefaultableString(OrdinalIndexOfNAICSCd);
                    row.ParentCompany = reader.GetDefaultableString(OrdinalIndexOfParentCompany);
                    row.SignCoverageTCD = reader.GetDefaultableString(OrdinalIndexOfSignCoverageTCD);
                    // Rows are appended in reader order.
                    rows.Add(row);
                }
            }

            // The typed table is returned through its XSetTableBase base type.
            return rows;
        }
    }
}
