namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Loads the XSETProductCompletedOpsInfo rows for one set header. RefXSETID points at another
    /// row's XSetID within the same set, and it may be null.
    /// </summary>
    public class ProductCompletedOpsInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<ProductCompletedOpsInfoRow> table1 = new XSetTable<ProductCompletedOpsInfoRow>();
            // The column list and the nineteen GetOrdinal calls must change together, or the
            // lookup throws before any row is read.
            System.Data.SqlClient.SqlCommand command1 = new System.Data.SqlClient.SqlCommand("SELECT XSetID, RefXSETID, LinkInd, ProdDesc, AnnSalesAmt, NumUnits, ProdInMarket, ExpectedLife, IntendedUseDesc, PrincipalComponentsDesc, RentedLeasedInd, ProdImportedInd, ProdExportedInd, NewProdInd, AirSpaceIndustryInd, RecalledDiscontinuedCd, ProdOthersCd, LabelOthersCd, FixedId\r\n                FROM XSETProductCompletedOpsInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter1 = command1.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter1.Value = xsetHeaderID;
            using (System.Data.IDataReader reader1 = database.ExecuteReader(command1))
            {
                // Ordinals are resolved once, so the per-row reads below go by index.
                int num1 = reader1.GetOrdinal("XSetID");
                int num2 = reader1.GetOrdinal("RefXSETID");
                int num3 = reader1.GetOrdinal("LinkInd");
                int num4 = reader1.GetOrdinal("ProdDesc");
                int num5 = reader1.GetOrdinal("AnnSalesAmt");
                int num6 = reader1.GetOrdinal("NumUnits");
                int num7 = reader1.GetOrdinal("ProdInMarket");
                int num8 = reader1.GetOrdinal("ExpectedLife");
                int num9 = reader1.GetOrdinal("IntendedUseDesc");
                int num10 = reader1.GetOrdinal("PrincipalComponentsDesc");
                int num11 = reader1.GetOrdinal("RentedLeasedInd");
                int num12 = reader1.GetOrdinal("ProdImportedInd");
                int num13 = reader1.GetOrdinal("ProdExportedInd");
                int num14 = reader1.GetOrdinal("NewProdInd");
                int num15 = reader1.GetOrdinal("AirSpaceIndustryInd");
                int num16 = reader1.GetOrdinal("RecalledDiscontinuedCd");
                int num17 = reader1.GetOrdinal("ProdOthersCd");
                int num18 = reader1.GetOrdinal("LabelOthersCd");
                int num19 = reader1.GetOrdinal("FixedId");
                while (reader1.Read())
                {
                    ProductCompletedOpsInfoRow row1 = new ProductCompletedOpsInfoRow();
                    // A NULL XSetID throws here. All other columns tolerate NULL.
                    row1.XSetID = reader1.GetInt32(num1);
                    row1.RefXSETID = DataReaderExtender.GetNullableInt32(reader1, num2);
                    row1.LinkInd = DataReaderExtender.GetNullableInt32(reader1, num3);
                    row1.ProdDesc = DataReaderExtender.GetDefaultableString(reader1, num4);
                    row1.AnnSalesAmt = DataReaderExtender.GetNullableDecimal(reader1, num5);
                    // NumUnits is a decimal while ProdInMarket and ExpectedLife are integers. Keep
                    // the helper in line with each column's SQL type.
                    row1.NumUnits = DataReaderExtender.GetNullableDecimal(reader1, num6);
                    row1.ProdInMarket = DataReaderExtender.GetNullableInt32(reader1, num7);
                    row1.ExpectedLife = DataReaderExtender.GetNullableInt32(reader1, num8);
                    row1.IntendedUseDesc = DataReaderExtender.GetDefaultableString(reader1, num9);
                    row1.PrincipalComponentsDesc = DataReaderExtender.GetDefaultableString(reader1, num10);
                    row1.RentedLeasedInd = DataReaderExtender.GetDefaultableString(reader1, num11);
                    row1.ProdImportedInd = DataReaderExtender.GetDefaultableString(reader1, num12);
                    row1.ProdExportedInd = DataReaderExtender.GetDefaultableString(reader1, num13);
                    row1.NewProdInd = DataReaderExtender.GetDefaultableString(reader1, num14);
                    row1.AirSpaceIndustryInd = DataReaderExtender.GetDefaultableString(reader1, num15);
                    row1.RecalledDiscontinuedCd = DataReaderExtender.GetDefaultableString(reader1, num16);
                    row1.ProdOthersCd = DataReaderExtender.GetDefaultableString(reader1, num17);
                    row1.LabelOthersCd = DataReaderExtender.GetDefaultableString(reader1, num18);
                    // FixedId is read as a string, not an integer.
                    row1.FixedId = DataReaderExtender.GetDefaultableString(reader1, num19);
                    table1.Add(row1);
                }
            }
            return table1;
        }
    }
}
