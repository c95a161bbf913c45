/*
 * Reads the XSETCancelNonRenewInfo rows of one XSET header into a typed table of
 * CancelNonRenewInfoRow. Load runs one parameterized SELECT on XSETHeaderID, resolves the fourteen
 * column ordinals once and copies each record into a new row. Unlike the other loaders here, it
 * selects no ParentXSETID column, only XSetID and LinkInd alongside the cancellation fields. A
 * header with no rows returns an empty table, and a failing getter ends Load with an exception
 * instead of a partial table.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CancelNonRenewInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<CancelNonRenewInfoRow>();

            // Without ORDER BY the server's row order is not guaranteed. The fourteen names here
            // have to match the GetOrdinal calls below.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, LinkInd, BusinessPurposeTcd, RequestorCd, CancReasonCd, CancEOCd, CancTcd, CancSentToEmployerDt, SubjectToAuditInd, UnearnedFac, SubjectToMinPremInd, PolicyStatusDt, ReturnPremAmt, PolicyStatusCd
                FROM XSETCancelNonRenewInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameterXSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                // XSetID gets ordinal 0 and PolicyStatusCd, the last column selected, gets 13. A
                // name missing from the SELECT makes GetOrdinal throw before the first Read.
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int businessPurposeTcdOrdinal = reader.GetOrdinal("BusinessPurposeTcd");
                int requestorCdOrdinal = reader.GetOrdinal("RequestorCd");
                int cancReasonCdOrdinal = reader.GetOrdinal("CancReasonCd");
                int cancEOCdOrdinal = reader.GetOrdinal("CancEOCd");
                int cancTcdOrdinal = reader.GetOrdinal("CancTcd");
                int cancSentToEmployerDtOrdinal = reader.GetOrdinal("CancSentToEmployerDt");
                int subjectToAuditIndOrdinal = reader.GetOrdinal("SubjectToAuditInd");
                int unearnedFacOrdinal = reader.GetOrdinal("UnearnedFac");
                int subjectToMinPremIndOrdinal = reader.GetOrdinal("SubjectToMinPremInd");
                int policyStatusDtOrdinal = reader.GetOrdinal("PolicyStatusDt");
                int returnPremAmtOrdinal = reader.GetOrdinal("ReturnPremAmt");
                int policyStatusCdOrdinal = reader.GetOrdinal("PolicyStatusCd");
                while (reader.Read())
                {
                    var row = new CancelNonRenewInfoRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.BusinessPurposeTcd = reader.GetDefaultableString(businessPurposeTcdOrdinal);
                    row.RequestorCd = reader.GetDefaultableString(requestorCdOrdinal);
                    row.CancReasonCd = reader.GetDefaultableString(cancReasonCdOrdinal);
                    row.CancEOCd = reader.GetDefaultableString(cancEOCdOrdinal);
                    row.CancTcd = reader.GetDefaultableString(cancTcdOrdinal);
                    row.CancSentToEmployerDt = reader.GetNullableDateTime(cancSentToEmployerDtOrdinal);
                    row.SubjectToAuditInd = reader.GetDefaultableString(subjectToAuditIndOrdinal);
                    // UnearnedFac is read as Int32, while ReturnPremAmt below is read as a
                    // decimal, so only the premium amount can carry fractions.
                    row.UnearnedFac = reader.GetNullableInt32(unearnedFacOrdinal);
                    row.SubjectToMinPremInd = reader.GetDefaultableString(subjectToMinPremIndOrdinal);
                    row.PolicyStatusDt = reader.GetNullableDateTime(policyStatusDtOrdinal);
                    row.ReturnPremAmt = reader.GetNullableDecimal(returnPremAmtOrdinal);
                    row.PolicyStatusCd = reader.GetDefaultableString(policyStatusCdOrdinal);
                    // Added only after all fourteen fields are set, so a record whose getter
                    // throws is never stored.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
