/*
 * Loads every XSETPropertyLoss record for one XSET header into an in-memory XSetTable of
 * PropertyLossRow objects. Load builds a parameterized SELECT and runs it through the given
 * CDatabase. It then resolves the column ordinals once and copies each record field by field into
 * a new row appended to the table. Each call creates its own command, reader and table, so nothing
 * is shared between calls.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class PropertyLossLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<PropertyLossRow> table = new XSetTable<PropertyLossRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, LossLocDesc, ReportedTo, LossDesc, LossCauseCd, ProbableIncurredAmt, LossKindCd
                FROM XSETPropertyLoss
                WHERE XSETHeaderID = @XSETHeaderID");

            // The header ID is passed as an int parameter, not as text spliced into the SQL.
            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                // Ordinals are looked up once, before the first Read, so the loop reads by
                // position. Each name must match the SELECT list or GetOrdinal throws.
                int indXSetID = reader.GetOrdinal("XSetID");
                int indRefXSETID = reader.GetOrdinal("RefXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indLossLocDesc = reader.GetOrdinal("LossLocDesc");
                int indReportedTo = reader.GetOrdinal("ReportedTo");
                int indLossDesc = reader.GetOrdinal("LossDesc");
                int indLossCauseCd = reader.GetOrdinal("LossCauseCd");
                int indProbableIncurredAmt = reader.GetOrdinal("ProbableIncurredAmt");
                int indLossKindCd = reader.GetOrdinal("LossKindCd");

                // When the header has no loss rows, the body never runs and an empty table is
                // returned.
                while (reader.Read())
                {
                    PropertyLossRow row = new PropertyLossRow();
                    // XSetID uses plain GetInt32, so a NULL there throws instead of yielding a
                    // value.
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.RefXSETID = reader.GetNullableInt32(indRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    row.LossLocDesc = reader.GetDefaultableString(indLossLocDesc);
                    row.ReportedTo = reader.GetDefaultableString(indReportedTo);
                    row.LossDesc = reader.GetDefaultableString(indLossDesc);
                    row.LossCauseCd = reader.GetDefaultableString(indLossCauseCd);
                    row.ProbableIncurredAmt = reader.GetNullableDecimal(indProbableIncurredAmt);
                    row.LossKindCd = reader.GetDefaultableString(indLossKindCd);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
