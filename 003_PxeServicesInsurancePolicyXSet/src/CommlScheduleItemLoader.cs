/*
 * Loads the XSETCommlScheduleItem rows for one XSet header into a table of CommlScheduleItemRow
 * objects. Load builds a SELECT of every mapped column, executes it through the supplied CDatabase
 * and resolves all ordinals once against the open reader. It then maps each record field by field
 * into a new row and appends it. Rows keep the order the reader returns, nothing is merged or
 * filtered after the query, and a header with no records produces an empty table.
 */
using System.Data;
using PxeServices;

using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlScheduleItemLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommlScheduleItemRow> table = new XSetTable<CommlScheduleItemRow>();
			// Adding a column means extending this SELECT list, the ordinal lookups and the
			// assignments together. A name in the lookups that is absent here fails at GetOrdinal.
			SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, FixedId, ItemNo, ItemDesc, OtherDesc, SerialNo, Make, Model, ModelYr, LiabLimit, ItemVal, ItemValuationTcd, ValuationDt, PurchaseDt, OwnedLeasedCd, NewUsedCd, Capacity, LocatedCd, CoIns
                                        FROM XSETCommlScheduleItem
                                        WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                
                // Ordinals are fetched by name once, so per-row reads use indexes and the
                // assignments below do not depend on the SELECT order.
                int XSetIDOrdinal = reader.GetOrdinal("XSetID");
                int ParentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                int FixedIdOrdinal = reader.GetOrdinal("FixedId");
                int ItemNoOrdinal = reader.GetOrdinal("ItemNo");
                int ItemDescOrdinal = reader.GetOrdinal("ItemDesc");
                int OtherDescOrdinal = reader.GetOrdinal("OtherDesc");
                int SerialNoOrdinal = reader.GetOrdinal("SerialNo");
                int MakeOrdinal = reader.GetOrdinal("Make");
                int ModelOrdinal = reader.GetOrdinal("Model");
                int ModelYrOrdinal = reader.GetOrdinal("ModelYr");
                int LiabLimitOrdinal = reader.GetOrdinal("LiabLimit");
                int ItemValOrdinal = reader.GetOrdinal("ItemVal");
                int ItemValuationTcdOrdinal = reader.GetOrdinal("ItemValuationTcd");
                int ValuationDtOrdinal = reader.GetOrdinal("ValuationDt");
                int PurchaseDtOrdinal = reader.GetOrdinal("PurchaseDt");
                int OwnedLeasedCdOrdinal = reader.GetOrdinal("OwnedLeasedCd");
                int NewUsedCdOrdinal = reader.GetOrdinal("NewUsedCd");
                int CapacityOrdinal = reader.GetOrdinal("Capacity");
                int LocatedCdOrdinal = reader.GetOrdinal("LocatedCd");
                int CoInsOrdinal = reader.GetOrdinal("CoIns");

                while (reader.Read())
                {
                    CommlScheduleItemRow row = new CommlScheduleItemRow();

                    // XSetID is the only column read with the plain GetInt32; the rest use
                    // nullable or defaultable helpers.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(ParentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.FixedId = reader.GetDefaultableString(FixedIdOrdinal);
                    row.ItemNo = reader.GetNullableInt32(ItemNoOrdinal);
                    row.ItemDesc = reader.GetDefaultableString(ItemDescOrdinal);
                    row.OtherDesc = reader.GetDefaultableString(OtherDescOrdinal);
                    row.SerialNo = reader.GetDefaultableString(SerialNoOrdinal);
                    row.Make = reader.GetDefaultableString(MakeOrdinal);
                    row.Model = reader.GetDefaultableString(ModelOrdinal);
                    // ModelYr, LiabLimit, ItemVal, Capacity and CoIns are all mapped as nullable
                    // Int32. LiabLimit and ItemVal are therefore held as whole numbers, unlike the
                    // decimal amounts mapped by the property info loader.
                    row.ModelYr = reader.GetNullableInt32(ModelYrOrdinal);
                    row.LiabLimit = reader.GetNullableInt32(LiabLimitOrdinal);
                    row.ItemVal = reader.GetNullableInt32(ItemValOrdinal);
                    row.ItemValuationTcd = reader.GetDefaultableString(ItemValuationTcdOrdinal);
                    // ValuationDt and PurchaseDt are copied as two independent nullable dates; no
                    // ordering between them is enforced.
                    row.ValuationDt = reader.GetNullableDateTime(ValuationDtOrdinal);
                    row.PurchaseDt = reader.GetNullableDateTime(PurchaseDtOrdinal);
                    row.OwnedLeasedCd = reader.GetDefaultableString(OwnedLeasedCdOrdinal);
                    row.NewUsedCd = reader.GetDefaultableString(NewUsedCdOrdinal);
                    row.Capacity = reader.GetNullableInt32(CapacityOrdinal);
                    row.LocatedCd = reader.GetDefaultableString(LocatedCdOrdinal);
                    row.CoIns = reader.GetNullableInt32(CoInsOrdinal);

                    // Each record produces its own row, even if its values repeat an earlier one.
                    table.Add(row);
                }
            }
                        
            return table;
        }
    }
}
