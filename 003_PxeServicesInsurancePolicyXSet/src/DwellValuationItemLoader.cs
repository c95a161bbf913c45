/*
 * Loads the XSETDwellValuationItem rows for one XSet header into an XSetTable of
 * DwellValuationItemRow. It binds the header ID as a parameter, resolves the ten column ordinals
 * once, then builds one row per record and appends it in reader order.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class DwellValuationItemLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<DwellValuationItemRow>();
            // TotalCostAmt is read as stored. This loader does not derive it from
            // EquipmentCostAmt, LaborCostAmt and MaterialCostAmt.
            var command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, Description, NumUnits, BldgSystemCd, EquipmentCostAmt, LaborCostAmt, MaterialCostAmt, TotalCostAmt
                FROM XSETDwellValuationItem
                WHERE XSETHeaderID = @XSETHeaderID");
            var xsetHeaderIDParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIDParam.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(command))
            {
                // Ordinals follow the SELECT order, from XSetID at 0 to TotalCostAmt at 9. A name
                // missing from the query makes GetOrdinal throw before any row is read.
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int descriptionOrdinal = reader.GetOrdinal("Description");
                int numUnitsOrdinal = reader.GetOrdinal("NumUnits");
                int bldgSystemCdOrdinal = reader.GetOrdinal("BldgSystemCd");
                int equipmentCostAmtOrdinal = reader.GetOrdinal("EquipmentCostAmt");
                int laborCostAmtOrdinal = reader.GetOrdinal("LaborCostAmt");
                int materialCostAmtOrdinal = reader.GetOrdinal("MaterialCostAmt");
                int totalCostAmtOrdinal = reader.GetOrdinal("TotalCostAmt");

                while (reader.Read())
                {
                    var row = new DwellValuationItemRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.Description = reader.GetDefaultableString(descriptionOrdinal);
                    row.NumUnits = reader.GetNullableInt32(numUnitsOrdinal);
                    row.BldgSystemCd = reader.GetDefaultableString(bldgSystemCdOrdinal);
                    row.EquipmentCostAmt = reader.GetNullableDecimal(equipmentCostAmtOrdinal);
                    row.LaborCostAmt = reader.GetNullableDecimal(laborCostAmtOrdinal);
                    row.MaterialCostAmt = reader.GetNullableDecimal(materialCostAmtOrdinal);
                    // All four cost columns use the nullable decimal helper, so a NULL in one of
                    // them does not affect the others.
                    row.TotalCostAmt = reader.GetNullableDecimal(totalCostAmtOrdinal);

                    table.Add(row);
                }
            }

            // The reader is already disposed here. With no matching rows the returned table is
            // empty.
            return table;
        }
    }
}
