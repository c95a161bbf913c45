/*
 * Loads the XSETReplCostAdditionalItems records of one XSET header into an XSetTable of
 * ReplCostAdditionalItemsRow objects. Load binds the header ID as an int parameter, runs the query
 * through the supplied CDatabase and resolves eleven ordinals once. It then builds one row per
 * record, each linked to its parent through ParentXSETID.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class ReplCostAdditionalItemsLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<ReplCostAdditionalItemsRow> table = new XSetTable<ReplCostAdditionalItemsRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, IterationNo, ItemTcd, ItemCd, ItemQualifierCd, ItemVal, ItemReplacementAmt, Description, NumericVFCd
                FROM XSETReplCostAdditionalItems
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            // The using block disposes the reader whether the loop completes or a field read
            // throws.
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                int indXSetID = reader.GetOrdinal("XSetID");
                int indParentXSETID = reader.GetOrdinal("ParentXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indIterationNo = reader.GetOrdinal("IterationNo");
                int indItemTcd = reader.GetOrdinal("ItemTcd");
                int indItemCd = reader.GetOrdinal("ItemCd");
                int indItemQualifierCd = reader.GetOrdinal("ItemQualifierCd");
                int indItemVal = reader.GetOrdinal("ItemVal");
                int indItemReplacementAmt = reader.GetOrdinal("ItemReplacementAmt");
                int indDescription = reader.GetOrdinal("Description");
                int indNumericVFCd = reader.GetOrdinal("NumericVFCd");

                while (reader.Read())
                {
                    ReplCostAdditionalItemsRow row = new ReplCostAdditionalItemsRow();
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(indParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    // IterationNo is a nullable int. Rows are not sorted by it here, since the
                    // query has no ORDER BY.
                    row.IterationNo = reader.GetNullableInt32(indIterationNo);
                    row.ItemTcd = reader.GetDefaultableString(indItemTcd);
                    row.ItemCd = reader.GetDefaultableString(indItemCd);
                    row.ItemQualifierCd = reader.GetDefaultableString(indItemQualifierCd);
                    // ItemVal is read as a nullable int, while ItemReplacementAmt below is a
                    // nullable decimal, so the two use different helpers.
                    row.ItemVal = reader.GetNullableInt32(indItemVal);
                    row.ItemReplacementAmt = reader.GetNullableDecimal(indItemReplacementAmt);
                    row.Description = reader.GetDefaultableString(indDescription);
                    // NumericVFCd is read as a string, like the other code columns.
                    row.NumericVFCd = reader.GetDefaultableString(indNumericVFCd);

                    // Each row is added only after all eleven of its fields are set.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
