/*
 * Loads the XSETClaimAdmin records for one XSET header into a ClaimAdminRow table. Load queries
 * eleven columns by header ID and resolves each column's position once. It then copies each record
 * into a new row, reading the two dates with the date helper and the remaining fields as strings
 * after the ID and link columns.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class ClaimAdminLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<ClaimAdminRow> claimAdminRow = new XSetTable<ClaimAdminRow>();
            // Eleven columns are selected. Any column added here also needs its own GetOrdinal
            // call and a row assignment.
            SqlCommand cmd = new SqlCommand(
                @"SELECT XSetID, RefXSETID, LinkInd, InsRptNo, OSHACaseNo, EffDt, ExpDt, SelfInsInd, SelfInsNo, AgentCdNo, SICCd
                FROM XSETClaimAdmin
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter p;
            // The header ID is bound as an Int parameter, so it serves only as the filter value.
            p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int); p.Value = xsetHeaderID;
            using (IDataReader dr = database.ExecuteReader(cmd))
            {
                // Positions follow the select list: XSetID is 0, EffDt is 5 and SICCd is 10.
                int
                    XSetIDOrd = dr.GetOrdinal("XSetID"),
                    RefXSETIDOrd = dr.GetOrdinal("RefXSETID"),
                    LinkIndOrd = dr.GetOrdinal("LinkInd"),
                    InsRptNoOrd = dr.GetOrdinal("InsRptNo"),
                    OSHACaseNoOrd = dr.GetOrdinal("OSHACaseNo"),
                    EffDtOrd =dr.GetOrdinal("EffDt"),
                    ExpDtOrd = dr.GetOrdinal("ExpDt"),
                    SelfInsIndOrd = dr.GetOrdinal("SelfInsInd"),
                    SelfInsNoOrd = dr.GetOrdinal("SelfInsNo"),
                    AgentCdNoOrd = dr.GetOrdinal("AgentCdNo"),
                    SICCdOrd =dr.GetOrdinal("SICCd");
                while(dr.Read())
                {
                    ClaimAdminRow r = new ClaimAdminRow();
                    // XSetID uses plain GetInt32, so a NULL ID throws, while the other columns go
                    // through helpers.
                    r.XSetID = dr.GetInt32(XSetIDOrd);
                    r.RefXSETID = dr.GetNullableInt32(RefXSETIDOrd);
                    r.LinkInd = dr.GetNullableInt32(LinkIndOrd);
                    r.InsRptNo = dr.GetDefaultableString(InsRptNoOrd);
                    r.OSHACaseNo = dr.GetDefaultableString(OSHACaseNoOrd);
                    r.EffDt = dr.GetNullableDateTime(EffDtOrd);
                    r.ExpDt = dr.GetNullableDateTime(ExpDtOrd);
                    r.SelfInsInd = dr.GetDefaultableString(SelfInsIndOrd);
                    r.SelfInsNo = dr.GetDefaultableString(SelfInsNoOrd);
                    r.AgentCdNo = dr.GetDefaultableString(AgentCdNoOrd);
                    r.SICCd = dr.GetDefaultableString(SICCdOrd);
                    claimAdminRow.Add(r);
                }
            }
            // A header with no claim-admin records gets an empty table back, not null.
            return claimAdminRow;
        }
    }
}
