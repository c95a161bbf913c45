/*
 * Reads the XSETCertificate records for one XSET header into a CertificateRow table. Load selects
 * twenty columns by header ID and looks up their positions once before reading. It then fills one
 * row per record, with four date fields, two integer fields besides the ID and link columns, and
 * strings for the rest, and returns the table as an XSetTableBase.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CertificateLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CertificateRow> certificateRow = new XSetTable<CertificateRow>();
            // Twenty columns are selected, the widest list among these loaders. Each name here,
            // each GetOrdinal call and each assignment in the loop must stay in step.
            SqlCommand cmd = new SqlCommand(
                @"SELECT XSetID, RefXSETID, LinkInd, CertIssueDt, PolicyNo, DocumentNo, ClientId, AddInsInd, ContinueInd, LossPayeeInd, CancDays, EffDt, ExpDt, LeaseNo, LoanNo, LocNo, LocDesc, PriorEvidenceDt, SpecialCondition, OperationDesc
                FROM XSETCertificate
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter p;
            // The header ID is bound as a typed Int parameter rather than formatted into the SQL
            // string.
            p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int); p.Value = xsetHeaderID;

            using (IDataReader dr = database.ExecuteReader(cmd))
            {
                // Positions are zero-based in select order: XSetID is 0, CancDays is 10, LocNo is
                // 15 and OperationDesc is 19.
                int
                    XSetIDOrd= dr.GetOrdinal("XSetID"),
                    RefXSETIDOrd = dr.GetOrdinal("RefXSETID"),
                    LinkIndOrd = dr.GetOrdinal("LinkInd"),
                    CertIssueDtOrd = dr.GetOrdinal("CertIssueDt"),
                    PolicyNoOrd = dr.GetOrdinal("PolicyNo"),
                    DocumentNoOrd = dr.GetOrdinal("DocumentNo"),
                    ClientIdOrd = dr.GetOrdinal("ClientId"),
                    AddInsIndOrd = dr.GetOrdinal("AddInsInd"),
                    ContinueIndOrd = dr.GetOrdinal("ContinueInd"),
                    LossPayeeIndOrd = dr.GetOrdinal("LossPayeeInd"),
                    CancDaysOrd = dr.GetOrdinal("CancDays"),
                    EffDtOrd = dr.GetOrdinal("EffDt"),
                    ExpDtOrd = dr.GetOrdinal("ExpDt"),
                    LeaseNoOrd = dr.GetOrdinal("LeaseNo"),
                    LoanNoOrd = dr.GetOrdinal("LoanNo"),
                    LocNoOrd = dr.GetOrdinal("LocNo"),
                    LocDescOrd = dr.GetOrdinal("LocDesc"),
                    PriorEvidenceDtOrd = dr.GetOrdinal("PriorEvidenceDt"),
                    SpecialConditionOrd = dr.GetOrdinal("SpecialCondition"),
                    OperationDescOrd = dr.GetOrdinal("OperationDesc");
                while(dr.Read())
                {
                    CertificateRow r = new CertificateRow();
                    // Only XSetID is read with plain GetInt32, which throws on a NULL value. The
                    // other nineteen columns go through helpers.
                    r.XSetID = dr.GetInt32(XSetIDOrd);
                    r.RefXSETID = dr.GetNullableInt32(RefXSETIDOrd);
                    r.LinkInd = dr.GetNullableInt32(LinkIndOrd);
                    // CertIssueDt, EffDt, ExpDt and PriorEvidenceDt are all read with
                    // GetNullableDateTime. No relation between them is checked here.
                    r.CertIssueDt = dr.GetNullableDateTime(CertIssueDtOrd);
                    r.PolicyNo = dr.GetDefaultableString(PolicyNoOrd);
                    r.DocumentNo = dr.GetDefaultableString(DocumentNoOrd);
                    r.ClientId = dr.GetDefaultableString(ClientIdOrd);
                    r.AddInsInd = dr.GetDefaultableString(AddInsIndOrd);
                    r.ContinueInd = dr.GetDefaultableString(ContinueIndOrd);
                    r.LossPayeeInd = dr.GetDefaultableString(LossPayeeIndOrd);
                    // CancDays and LocNo are read as integers, while LeaseNo and LoanNo stay
                    // strings. The helper used for each column has to match its stored type.
                    r.CancDays = dr.GetNullableInt32(CancDaysOrd);
                    r.EffDt = dr.GetNullableDateTime(EffDtOrd);
                    r.ExpDt = dr.GetNullableDateTime(ExpDtOrd);
                    r.LeaseNo = dr.GetDefaultableString(LeaseNoOrd);
                    r.LoanNo = dr.GetDefaultableString(LoanNoOrd);
                    r.LocNo = dr.GetNullableInt32(LocNoOrd);
                    r.LocDesc = dr.GetDefaultableString(LocDescOrd);
                    r.PriorEvidenceDt = dr.GetNullableDateTime(PriorEvidenceDtOrd);
                    r.SpecialCondition = dr.GetDefaultableString(SpecialConditionOrd);
                    r.OperationDesc = dr.GetDefaultableString(OperationDescOrd);
                    certificateRow.Add(r);
                }
            }
            // The using block has disposed of the reader by this point. An empty result yields an
            // empty table.
            return certificateRow;
        }
    }
}
