/*
 * Loads the XSETUmbrPriPolicyInfo rows for one XSET header into an XSetTable of
 * UmbrPriPolicyInfoRow, returned as XSetTableBase. A single parameterized SELECT is run through
 * CDatabase, and the ordinal of each of its 16 columns is looked up once. Every record is then
 * copied into a new row object and appended to the table. The SELECT list, the ordinal block and
 * the assignment block must name the same columns.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class UmbrPriPolicyInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<UmbrPriPolicyInfoRow>();

            const string sql = @"SELECT XSetID, ParentXSETID, LinkInd, AggregateLimitAmt, CompanyCd, CompanyName, EffDt, ExclModInd, ExpDt, LOBCd, LOBSubCd, NumUnits, PolicyNo, RetentionAmt, UMCovInd, UPolCancelInd
                FROM XSETUmbrPriPolicyInfo
                WHERE XSETHeaderID = @XSETHeaderID";

            // The header ID is bound as an SqlDbType.Int parameter, so the SQL text stays the same
            // for every header. For header 1234, only rows whose XSETHeaderID is 1234 come back.
            SqlCommand cmd = new SqlCommand(sql);
            SqlParameter parameter = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameter.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Resolving the 16 ordinals outside the loop means each name is looked up once per
                // call, not once per row. An unknown name throws here, before any row is built.
                int idxXSetID = reader.GetOrdinal("XSetID");
                int idxParentXSETID = reader.GetOrdinal("ParentXSETID");
                int idxLinkInd = reader.GetOrdinal("LinkInd");
                int idxAggregateLimitAmt = reader.GetOrdinal("AggregateLimitAmt");
                int idxCompanyCd = reader.GetOrdinal("CompanyCd");
                int idxCompanyName = reader.GetOrdinal("CompanyName");
                int idxEffDt = reader.GetOrdinal("EffDt");
                int idxExclModInd = reader.GetOrdinal("ExclModInd");
                int idxExpDt = reader.GetOrdinal("ExpDt");
                int idxLOBCd = reader.GetOrdinal("LOBCd");
                int idxLOBSubCd = reader.GetOrdinal("LOBSubCd");
                int idxNumUnits = reader.GetOrdinal("NumUnits");
                int idxPolicyNo = reader.GetOrdinal("PolicyNo");
                int idxRetentionAmt = reader.GetOrdinal("RetentionAmt");
                int idxUMCovInd = reader.GetOrdinal("UMCovInd");
                int idxUPolCancelInd = reader.GetOrdinal("UPolCancelInd");

                while (reader.Read())
                {
                    var row = new UmbrPriPolicyInfoRow();
                    // A NULL XSetID throws through GetInt32. All other columns here go through a
                    // nullable or defaultable helper.
                    row.XSetID = reader.GetInt32(idxXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(idxLinkInd);
                    // Amount columns such as AggregateLimitAmt and RetentionAmt use the decimal
                    // helper. The helper's return type must be assignable to the row property, so
                    // changing a property type means changing the helper too.
                    row.AggregateLimitAmt = reader.GetNullableDecimal(idxAggregateLimitAmt);
                    row.CompanyCd = reader.GetDefaultableString(idxCompanyCd);
                    row.CompanyName = reader.GetDefaultableString(idxCompanyName);
                    row.EffDt = reader.GetNullableDateTime(idxEffDt);
                    row.ExclModInd = reader.GetDefaultableString(idxExclModInd);
                    row.ExpDt = reader.GetNullableDateTime(idxExpDt);
                    row.LOBCd = reader.GetDefaultableString(idxLOBCd);
                    row.LOBSubCd = reader.GetDefaultableString(idxLOBSubCd);
                    // NumUnits is the one column in this loader read with the Int16 helper.
                    row.NumUnits = reader.GetNullableInt16(idxNumUnits);
                    row.PolicyNo = reader.GetDefaultableString(idxPolicyNo);
                    row.RetentionAmt = reader.GetNullableDecimal(idxRetentionAmt);
                    row.UMCovInd = reader.GetDefaultableString(idxUMCovInd);
                    row.UPolCancelInd = reader.GetDefaultableString(idxUPolCancelInd);

                    table.Add(row);
                }
            }

            // With no matching rows this is an empty table. There is no ORDER BY, so row order is
            // whatever the server returns.
            return table;
        }
    }
}
