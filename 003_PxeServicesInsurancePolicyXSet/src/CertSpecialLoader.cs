/*
 * Reads the XSETCertSpecial records for one XSET header into a CertSpecialRow table. Load selects
 * eighteen columns by header ID and resolves their positions once after the reader opens. It then
 * fills one row per record, mixing indicator strings, integer garage limits, a decimal deductible
 * and two dates, and returns the table as an XSetTableBase.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CertSpecialLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CertSpecialRow> certSpecialRow = new XSetTable<CertSpecialRow>();
            // Eighteen columns are selected. Every name must match a GetOrdinal call below, and
            // the getter used for each one must suit the field it fills.
            SqlCommand cmd = new SqlCommand(
                @"SELECT XSetID, RefXSETID, LinkInd, GLPolicyLimitInd, GLProjLimitInd, GLLocLimitInd, GarageAnyAutoInd, GarageAutoOtherAcc, GarageAutoOtherAggr, WCStatutoryLimitsInd, OtherInd, ExcessDeductibleInd, ExcessDeductibleAmt, InsType, PolicyNo, EffDt, ExpDt, OtherLimits
                FROM XSETCertSpecial
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter p;
            // The header ID is bound as an Int parameter. The reader is opened right after, so the
            // query runs once per Load call.
            p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int); p.Value = xsetHeaderID;
            using (IDataReader dr = database.ExecuteReader(cmd))
            {
                // Positions follow the select list: XSetID is 0, GarageAutoOtherAcc is 7,
                // ExcessDeductibleAmt is 12 and OtherLimits is 17. Reordering the SELECT shifts
                // them automatically.
                int
                    XSetIDOrd =dr.GetOrdinal("XSetID"),
                    RefXSETIDOrd =dr.GetOrdinal("RefXSETID"),
                    LinkIndOrd =dr.GetOrdinal("LinkInd"),
                    GLPolicyLimitIndOrd = dr.GetOrdinal("GLPolicyLimitInd"),
                    GLProjLimitIndOrd = dr.GetOrdinal("GLProjLimitInd"),
                    GLLocLimitIndOrd = dr.GetOrdinal("GLLocLimitInd"),
                    GarageAnyAutoIndOrd = dr.GetOrdinal("GarageAnyAutoInd"),
                    GarageAutoOtherAccOrd = dr.GetOrdinal("GarageAutoOtherAcc"),
                    GarageAutoOtherAggrOrd = dr.GetOrdinal("GarageAutoOtherAggr"),
                    WCStatutoryLimitsIndOrd = dr.GetOrdinal("WCStatutoryLimitsInd"),
                    OtherIndOrd = dr.GetOrdinal("OtherInd"),
                    ExcessDeductibleIndOrd = dr.GetOrdinal("ExcessDeductibleInd"),
                    ExcessDeductibleAmtOrd =dr.GetOrdinal("ExcessDeductibleAmt"),
                    InsTypeOrd =dr.GetOrdinal("InsType"),
                    PolicyNoOrd =dr.GetOrdinal("PolicyNo"),
                    EffDtOrd = dr.GetOrdinal("EffDt"),
                    ExpDtOrd = dr.GetOrdinal("ExpDt"),
                    OtherLimitsOrd = dr.GetOrdinal("OtherLimits");
                while(dr.Read())
                {
                    CertSpecialRow r = new CertSpecialRow();
                    // XSetID uses plain GetInt32, which throws on NULL, while every other field
                    // goes through a nullable or defaultable helper.
                    r.XSetID = dr.GetInt32(XSetIDOrd);
                    r.RefXSETID = dr.GetNullableInt32(RefXSETIDOrd);
                    r.LinkInd = dr.GetNullableInt32(LinkIndOrd);
                    r.GLPolicyLimitInd = dr.GetDefaultableString(GLPolicyLimitIndOrd);
                    r.GLProjLimitInd = dr.GetDefaultableString(GLProjLimitIndOrd);
                    r.GLLocLimitInd = dr.GetDefaultableString(GLLocLimitIndOrd);
                    r.GarageAnyAutoInd = dr.GetDefaultableString(GarageAnyAutoIndOrd);
                    // The two garage limit columns are read as integers, while ExcessDeductibleAmt
                    // below is read as a decimal.
                    r.GarageAutoOtherAcc = dr.GetNullableInt32(GarageAutoOtherAccOrd);
                    r.GarageAutoOtherAggr = dr.GetNullableInt32(GarageAutoOtherAggrOrd);
                    r.WCStatutoryLimitsInd = dr.GetDefaultableString(WCStatutoryLimitsIndOrd);
                    r.OtherInd = dr.GetDefaultableString(OtherIndOrd);
                    r.ExcessDeductibleInd = dr.GetDefaultableString(ExcessDeductibleIndOrd);
                    r.ExcessDeductibleAmt = dr.GetNullableDecimal(ExcessDeductibleAmtOrd);
                    r.InsType = dr.GetDefaultableString(InsTypeOrd);
                    r.PolicyNo = dr.GetDefaultableString(PolicyNoOrd);
                    r.EffDt = dr.GetNullableDateTime(EffDtOrd);
                    r.ExpDt = dr.GetNullableDateTime(ExpDtOrd);
                    r.OtherLimits = dr.GetDefaultableString(OtherLimitsOrd);
                    certSpecialRow.Add(r);
                }
            }
            // An empty result skips the loop and returns an empty table.
            return certSpecialRow;
        }
    }
}
