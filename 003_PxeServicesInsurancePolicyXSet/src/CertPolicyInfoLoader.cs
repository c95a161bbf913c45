/*
 * Loads the XSETCertPolicyInfo records for one XSET header into a CertPolicyInfoRow table. Load
 * queries sixteen columns by header ID and looks up each column's position once. It then maps
 * every record field by field, using integer, string, date and decimal getters, before returning
 * the table through XSetTableBase.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CertPolicyInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CertPolicyInfoRow> certPolicyInfoRow = new XSetTable<CertPolicyInfoRow>();
            // Sixteen columns are selected. Adding one means changing the SQL, adding a GetOrdinal
            // lookup and adding an assignment in the loop, all three together.
            SqlCommand cmd = new SqlCommand(
                @"SELECT XSetID, RefXSETID, LinkInd, CarrierId, PolicyNo, GrpId, NAICCd, LOBCd, LOBSubCd, InsType, InsDesc, InceptionDt, EffDt, ExpDt, CurTermAmt, AddInsInd
                FROM XSETCertPolicyInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter p;
            // The header ID is passed as a typed Int parameter and never joined into the query
            // text.
            p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int); p.Value = xsetHeaderID;

            using (IDataReader dr = database.ExecuteReader(cmd))
            {
                // GetOrdinal works on the result schema, so it can run before the first Read. Here
                // XSetID resolves to 0 and AddInsInd to 15.
                int
                   XSetIDOrd =dr.GetOrdinal("XSetID"),
                    RefXSETIDOrd =dr.GetOrdinal("RefXSETID"),
                    LinkIndOrd =dr.GetOrdinal("LinkInd"),
                    CarrierIdOrd =dr.GetOrdinal("CarrierId"),
                    PolicyNoOrd =dr.GetOrdinal("PolicyNo"),
                    GrpIdOrd =dr.GetOrdinal("GrpId"),
                    NAICCdOrd =dr.GetOrdinal("NAICCd"),
                    LOBCdOrd =dr.GetOrdinal("LOBCd"),
                    LOBSubCdOrd =dr.GetOrdinal("LOBSubCd"),
                    InsTypeOrd =dr.GetOrdinal("InsType"),
                    InsDescOrd =dr.GetOrdinal("InsDesc"),
                    InceptionDtOrd =dr.GetOrdinal("InceptionDt"),
                    EffDtOrd =dr.GetOrdinal("EffDt"),
                    ExpDtOrd =dr.GetOrdinal("ExpDt"),
                    CurTermAmtOrd =dr.GetOrdinal("CurTermAmt"),
                    AddInsIndOrd = dr.GetOrdinal("AddInsInd");
                while(dr.Read())
                {
                    CertPolicyInfoRow r = new CertPolicyInfoRow();
                    // XSetID is the only column read with plain GetInt32, so a NULL there throws
                    // instead of being carried into the row.
                    r.XSetID = dr.GetInt32(XSetIDOrd);
                    r.RefXSETID = dr.GetNullableInt32(RefXSETIDOrd);
                    r.LinkInd = dr.GetNullableInt32(LinkIndOrd);
                    r.CarrierId = dr.GetDefaultableString(CarrierIdOrd);
                    r.PolicyNo = dr.GetDefaultableString(PolicyNoOrd);
                    r.GrpId = dr.GetDefaultableString(GrpIdOrd);
                    r.NAICCd = dr.GetDefaultableString(NAICCdOrd);
                    r.LOBCd = dr.GetDefaultableString(LOBCdOrd);
                    r.LOBSubCd = dr.GetDefaultableString(LOBSubCdOrd);
                    r.InsType = dr.GetDefaultableString(InsTypeOrd);
                    r.InsDesc = dr.GetDefaultableString(InsDescOrd);
                    // InceptionDt, EffDt and ExpDt are each read separately with
                    // GetNullableDateTime. The code applies no ordering or range check between
                    // them.
                    r.InceptionDt = dr.GetNullableDateTime(InceptionDtOrd);
                    r.EffDt = dr.GetNullableDateTime(EffDtOrd);
                    r.ExpDt = dr.GetNullableDateTime(ExpDtOrd);
                    r.CurTermAmt = dr.GetNullableDecimal(CurTermAmtOrd);
                    r.AddInsInd = dr.GetDefaultableString(AddInsIndOrd);
                    certPolicyInfoRow.Add(r);
                }
            }
            // The reader is closed by the using block even if mapping throws. With zero records,
            // an empty table is returned.
            return certPolicyInfoRow;
        }
    }
}
