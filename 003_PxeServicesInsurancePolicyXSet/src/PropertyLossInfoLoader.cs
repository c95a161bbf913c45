/*
 * Turns the XSETPropertyLossInfo records of one header id into PropertyLossInfoRow objects
 * collected in a typed table. Load binds the id into a parameterized SELECT, executes it through
 * CDatabase, resolves all seventeen column indexes once, and maps each record into a new row until
 * Read returns false.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    public class PropertyLossInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<PropertyLossInfoRow> table = new XSetTable<PropertyLossInfoRow>();
            // The column list must match the GetOrdinal names below. Without an ORDER BY, the
            // table's row order is whatever the server returns.
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT XSetID, RefXSETID, LinkInd, LOBCd, LossType, ItemNo, Item, MortgageeInd, CovAEWInd, SOICd, ItemValAmt, CoInsPct, AddCovDesc, PropertyDesc, Territory, FirmTcd, ElevationDiff\r\n                FROM XSETPropertyLossInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter.Value = xsetHeaderID;
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                // GetOrdinal throws for any selected name the result lacks, so a mismatch stops
                // the load before the first row.
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalRefXSETID = reader.GetOrdinal("RefXSETID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalLOBCd = reader.GetOrdinal("LOBCd");
                int ordinalLossType = reader.GetOrdinal("LossType");
                int ordinalItemNo = reader.GetOrdinal("ItemNo");
                int ordinalItem = reader.GetOrdinal("Item");
                int ordinalMortgageeInd = reader.GetOrdinal("MortgageeInd");
                int ordinalCovAEWInd = reader.GetOrdinal("CovAEWInd");
                int ordinalSOICd = reader.GetOrdinal("SOICd");
                int ordinalItemValAmt = reader.GetOrdinal("ItemValAmt");
                int ordinalCoInsPct = reader.GetOrdinal("CoInsPct");
                int ordinalAddCovDesc = reader.GetOrdinal("AddCovDesc");
                int ordinalPropertyDesc = reader.GetOrdinal("PropertyDesc");
                int ordinalTerritory = reader.GetOrdinal("Territory");
                int ordinalFirmTcd = reader.GetOrdinal("FirmTcd");
                int ordinalElevationDiff = reader.GetOrdinal("ElevationDiff");
                while (reader.Read())
                {
                    PropertyLossInfoRow row = new PropertyLossInfoRow();
                    // XSetID uses GetInt32 without null handling, so every record needs a value.
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    // RefXSETID is nullable and copied without checking that the record it names
                    // exists.
                    row.RefXSETID = DataReaderExtender.GetNullableInt32(reader, ordinalRefXSETID);
                    row.LinkInd = DataReaderExtender.GetNullableInt32(reader, ordinalLinkInd);
                    row.LOBCd = DataReaderExtender.GetDefaultableString(reader, ordinalLOBCd);
                    row.LossType = DataReaderExtender.GetDefaultableString(reader, ordinalLossType);
                    // ItemNo is a nullable Int32, while Item, the item's text, is read separately
                    // as a string.
                    row.ItemNo = DataReaderExtender.GetNullableInt32(reader, ordinalItemNo);
                    row.Item = DataReaderExtender.GetDefaultableString(reader, ordinalItem);
                    row.MortgageeInd = DataReaderExtender.GetDefaultableString(reader, ordinalMortgageeInd);
                    row.CovAEWInd = DataReaderExtender.GetDefaultableString(reader, ordinalCovAEWInd);
                    row.SOICd = DataReaderExtender.GetDefaultableString(reader, ordinalSOICd);
                    // ItemValAmt and CoInsPct are decimals assigned exactly as the helper returns
                    // them. No scaling is applied, so a stored 80 stays 80 and a stored 0.8 stays
                    // 0.8.
                    row.ItemValAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalItemValAmt);
                    row.CoInsPct = DataReaderExtender.GetNullableDecimal(reader, ordinalCoInsPct);
                    row.AddCovDesc = DataReaderExtender.GetDefaultableString(reader, ordinalAddCovDesc);
                    row.PropertyDesc = DataReaderExtender.GetDefaultableString(reader, ordinalPropertyDesc);
                    row.Territory = DataReaderExtender.GetDefaultableString(reader, ordinalTerritory);
                    row.FirmTcd = DataReaderExtender.GetDefaultableString(reader, ordinalFirmTcd);
                    // ElevationDiff is read as text, so any arithmetic on it needs parsing by code
                    // that uses the table.
                    row.ElevationDiff = DataReaderExtender.GetDefaultableString(reader, ordinalElevationDiff);
                    table.Add(row);
                }
            }
            // When the header owns no property loss records, the returned table is empty rather
            // than null.
            return table;
        }
    }
}
