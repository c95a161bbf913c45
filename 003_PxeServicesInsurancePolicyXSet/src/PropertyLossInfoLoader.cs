namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Loads the XSETPropertyLossInfo rows for one set header, one row per loss item, in server
    /// order.
    /// </summary>
    public class PropertyLossInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<PropertyLossInfoRow> table1 = new XSetTable<PropertyLossInfoRow>();
            // The SELECT list and the seventeen GetOrdinal lookups must stay aligned, or
            // GetOrdinal throws.
            System.Data.SqlClient.SqlCommand command1 = new System.Data.SqlClient.SqlCommand("SELECT XSetID, RefXSETID, LinkInd, LOBCd, LossType, ItemNo, Item, MortgageeInd, CovAEWInd, SOICd, ItemValAmt, CoInsPct, AddCovDesc, PropertyDesc, Territory, FirmTcd, ElevationDiff\r\n                FROM XSETPropertyLossInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter1 = command1.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter1.Value = xsetHeaderID;
            using (System.Data.IDataReader reader1 = database.ExecuteReader(command1))
            {
                int num1 = reader1.GetOrdinal("XSetID");
                int num2 = reader1.GetOrdinal("RefXSETID");
                int num3 = reader1.GetOrdinal("LinkInd");
                int num4 = reader1.GetOrdinal("LOBCd");
                int num5 = reader1.GetOrdinal("LossType");
                int num6 = reader1.GetOrdinal("ItemNo");
                int num7 = reader1.GetOrdinal("Item");
                int num8 = reader1.GetOrdinal("MortgageeInd");
                int num9 = reader1.GetOrdinal("CovAEWInd");
                int num10 = reader1.GetOrdinal("SOICd");
                int num11 = reader1.GetOrdinal("ItemValAmt");
                int num12 = reader1.GetOrdinal("CoInsPct");
                int num13 = reader1.GetOrdinal("AddCovDesc");
                int num14 = reader1.GetOrdinal("PropertyDesc");
                int num15 = reader1.GetOrdinal("Territory");
                int num16 = reader1.GetOrdinal("FirmTcd");
                int num17 = reader1.GetOrdinal("ElevationDiff");
                while (reader1.Read())
                {
                    PropertyLossInfoRow row1 = new PropertyLossInfoRow();
                    // XSetID must be non-null. Every other column goes through a null-tolerant
                    // helper.
                    row1.XSetID = reader1.GetInt32(num1);
                    row1.RefXSETID = DataReaderExtender.GetNullableInt32(reader1, num2);
                    row1.LinkInd = DataReaderExtender.GetNullableInt32(reader1, num3);
                    row1.LOBCd = DataReaderExtender.GetDefaultableString(reader1, num4);
                    row1.LossType = DataReaderExtender.GetDefaultableString(reader1, num5);
                    // ItemNo is a nullable Int32, while Item holds the text. Rows without a number
                    // keep ItemNo null.
                    row1.ItemNo = DataReaderExtender.GetNullableInt32(reader1, num6);
                    row1.Item = DataReaderExtender.GetDefaultableString(reader1, num7);
                    row1.MortgageeInd = DataReaderExtender.GetDefaultableString(reader1, num8);
                    row1.CovAEWInd = DataReaderExtender.GetDefaultableString(reader1, num9);
                    row1.SOICd = DataReaderExtender.GetDefaultableString(reader1, num10);
                    row1.ItemValAmt = DataReaderExtender.GetNullableDecimal(reader1, num11);
                    // CoInsPct is a nullable decimal read as stored. No scaling to or from a
                    // fraction happens here.
                    row1.CoInsPct = DataReaderExtender.GetNullableDecimal(reader1, num12);
                    row1.AddCovDesc = DataReaderExtender.GetDefaultableString(reader1, num13);
                    row1.PropertyDesc = DataReaderExtender.GetDefaultableString(reader1, num14);
                    row1.Territory = DataReaderExtender.GetDefaultableString(reader1, num15);
                    row1.FirmTcd = DataReaderExtender.GetDefaultableString(reader1, num16);
                    // ElevationDiff is read as a string, not a number, so its stored text is kept
                    // as is.
                    row1.ElevationDiff = DataReaderExtender.GetDefaultableString(reader1, num17);
                    table1.Add(row1);
                }
            }
            return table1;
        }
    }
}
