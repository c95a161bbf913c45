/*
 * Reads the XSETCertLoss records for one XSET header into a CertLossRow table. Load runs one
 * parameterized query through the CDatabase and resolves column positions once. It then builds one
 * row per record, with six decimal amount fields, and returns the filled table as an
 * XSetTableBase.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CertLossLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CertLossRow> certLossRow = new XSetTable<CertLossRow>();
            // Unlike most of the sibling loaders, this select list carries ParentXSETID instead of
            // RefXSETID. The row assignment below reads that column into its own field.
            SqlCommand cmd = new SqlCommand(
                @"SELECT XSetID, ParentXSETID, LinkInd, LossCauseCd, LossCauseDesc, LossDesc, ACVDeductibleAmt, AgreedAmt, AgreedDeductibleAmt, RCDeductibleAmt, StatedAmt, StatedDeductibleAmt
                FROM XSETCertLoss
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter p;
            // The header ID is bound as a typed Int parameter, so it only filters rows and never
            // becomes part of the SQL text.
            p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int); p.Value = xsetHeaderID;

            using (IDataReader dr = database.ExecuteReader(cmd))
            {
                // Positions are zero-based in select-list order, so XSetID is 0, LossDesc is 5 and
                // StatedDeductibleAmt is 11.
                int
                    XSetIDOrd = dr.GetOrdinal("XSetID"),
                    ParentXSETIDOrd =dr.GetOrdinal("ParentXSETID"),
                    LinkIndOrd =dr.GetOrdinal("LinkInd"),
                    LossCauseCdOrd =dr.GetOrdinal("LossCauseCd"),
                    LossCauseDescOrd =dr.GetOrdinal("LossCauseDesc"),
                    LossDescOrd = dr.GetOrdinal("LossDesc"),
                    ACVDeductibleAmtOrd =dr.GetOrdinal("ACVDeductibleAmt"),
                    AgreedAmtOrd = dr.GetOrdinal("AgreedAmt"),
                    AgreedDeductibleAmtOrd =dr.GetOrdinal("AgreedDeductibleAmt"),
                    RCDeductibleAmtOrd =dr.GetOrdinal("RCDeductibleAmt"),
                    StatedAmtOrd =dr.GetOrdinal("StatedAmt"),
                    StatedDeductibleAmtOrd =dr.GetOrdinal("StatedDeductibleAmt");
                while(dr.Read())
                {
                    CertLossRow r = new CertLossRow();
                    // Only XSetID uses the plain GetInt32, which throws on a NULL value. Every
                    // other column goes through a helper.
                    r.XSetID = dr.GetInt32(XSetIDOrd);
                    r.ParentXSETID = dr.GetNullableInt32(ParentXSETIDOrd);
                    r.LinkInd = dr.GetNullableInt32(LinkIndOrd);
                    r.LossCauseCd = dr.GetDefaultableString(LossCauseCdOrd);
                    r.LossCauseDesc = dr.GetDefaultableString(LossCauseDescOrd);
                    r.LossDesc = dr.GetDefaultableString(LossDescOrd);
                    // Each of the six amount columns is read on its own, so a record can carry any
                    // mix of them.
                    r.ACVDeductibleAmt = dr.GetNullableDecimal(ACVDeductibleAmtOrd);
                    r.AgreedAmt = dr.GetNullableDecimal(AgreedAmtOrd);
                    r.AgreedDeductibleAmt = dr.GetNullableDecimal(AgreedDeductibleAmtOrd);
                    r.RCDeductibleAmt = dr.GetNullableDecimal(RCDeductibleAmtOrd);
                    r.StatedAmt = dr.GetNullableDecimal(StatedAmtOrd);
                    r.StatedDeductibleAmt = dr.GetNullableDecimal(StatedDeductibleAmtOrd);
                    certLossRow.Add(r);
                }
            }
            // If nothing matches the header, the table comes back empty rather than null.
            return certLossRow;
        }
    }
}
