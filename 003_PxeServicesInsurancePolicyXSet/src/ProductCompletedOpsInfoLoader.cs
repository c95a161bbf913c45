/*
 * Reads all XSETProductCompletedOpsInfo records for one header id into ProductCompletedOpsInfoRow
 * objects. Load prepares an empty typed table and a parameterized query, then runs it through the
 * supplied CDatabase. It looks up every column index before the first Read and fills one new row
 * per record. The reader is disposed by the using block on both normal exit and exceptions.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    public class ProductCompletedOpsInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<ProductCompletedOpsInfoRow> table = new XSetTable<ProductCompletedOpsInfoRow>();
            // The nineteen selected columns must match, name for name, the GetOrdinal calls and
            // assignments below. The missing ORDER BY leaves row order to the server.
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT XSetID, RefXSETID, LinkInd, ProdDesc, AnnSalesAmt, NumUnits, ProdInMarket, ExpectedLife, IntendedUseDesc, PrincipalComponentsDesc, RentedLeasedInd, ProdImportedInd, ProdExportedInd, NewProdInd, AirSpaceIndustryInd, RecalledDiscontinuedCd, ProdOthersCd, LabelOthersCd, FixedId\r\n                FROM XSETProductCompletedOpsInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            // The header id is bound as a SQL int, so the value never becomes part of the command
            // text.
            System.Data.SqlClient.SqlParameter parameter = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter.Value = xsetHeaderID;
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                // Ordinals are resolved once rather than per row. A column absent from the result
                // makes GetOrdinal throw here.
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalRefXSETID = reader.GetOrdinal("RefXSETID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalProdDesc = reader.GetOrdinal("ProdDesc");
                int ordinalAnnSalesAmt = reader.GetOrdinal("AnnSalesAmt");
                int ordinalNumUnits = reader.GetOrdinal("NumUnits");
                int ordinalProdInMarket = reader.GetOrdinal("ProdInMarket");
                int ordinalExpectedLife = reader.GetOrdinal("ExpectedLife");
                int ordinalIntendedUseDesc = reader.GetOrdinal("IntendedUseDesc");
                int ordinalPrincipalComponentsDesc = reader.GetOrdinal("PrincipalComponentsDesc");
                int ordinalRentedLeasedInd = reader.GetOrdinal("RentedLeasedInd");
                int ordinalProdImportedInd = reader.GetOrdinal("ProdImportedInd");
                int ordinalProdExportedInd = reader.GetOrdinal("ProdExportedInd");
                int ordinalNewProdInd = reader.GetOrdinal("NewProdInd");
                int ordinalAirSpaceIndustryInd = reader.GetOrdinal("AirSpaceIndustryInd");
                int ordinalRecalledDiscontinuedCd = reader.GetOrdinal("RecalledDiscontinuedCd");
                int ordinalProdOthersCd = reader.GetOrdinal("ProdOthersCd");
                int ordinalLabelOthersCd = reader.GetOrdinal("LabelOthersCd");
                int ordinalFixedId = reader.GetOrdinal("FixedId");
                while (reader.Read())
                {
                    ProductCompletedOpsInfoRow row = new ProductCompletedOpsInfoRow();
                    // XSetID must be non-null, since the reader's GetInt32 is used without a null
                    // check.
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    // RefXSETID and LinkInd are nullable Int32 values, so records without them
                    // still load. RefXSETID is copied as is, with no lookup of the record it
                    // names.
                    row.RefXSETID = DataReaderExtender.GetNullableInt32(reader, ordinalRefXSETID);
                    row.LinkInd = DataReaderExtender.GetNullableInt32(reader, ordinalLinkInd);
                    row.ProdDesc = DataReaderExtender.GetDefaultableString(reader, ordinalProdDesc);
                    // AnnSalesAmt and NumUnits are read as decimals, while ProdInMarket and
                    // ExpectedLife are Int32. Each helper must match its column's SQL type.
                    row.AnnSalesAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalAnnSalesAmt);
                    row.NumUnits = DataReaderExtender.GetNullableDecimal(reader, ordinalNumUnits);
                    row.ProdInMarket = DataReaderExtender.GetNullableInt32(reader, ordinalProdInMarket);
                    row.ExpectedLife = DataReaderExtender.GetNullableInt32(reader, ordinalExpectedLife);
                    // The two description columns are copied as text with no length or content
                    // check.
                    row.IntendedUseDesc = DataReaderExtender.GetDefaultableString(reader, ordinalIntendedUseDesc);
                    row.PrincipalComponentsDesc = DataReaderExtender.GetDefaultableString(reader, ordinalPrincipalComponentsDesc);
                    // The indicator columns, RentedLeasedInd through AirSpaceIndustryInd, and the
                    // code columns after them are kept as strings exactly as the helper returns
                    // them. Nothing converts them to booleans.
                    row.RentedLeasedInd = DataReaderExtender.GetDefaultableString(reader, ordinalRentedLeasedInd);
                    row.ProdImportedInd = DataReaderExtender.GetDefaultableString(reader, ordinalProdImportedInd);
                    row.ProdExportedInd = DataReaderExtender.GetDefaultableString(reader, ordinalProdExportedInd);
                    row.NewProdInd = DataReaderExtender.GetDefaultableString(reader, ordinalNewProdInd);
                    row.AirSpaceIndustryInd = DataReaderExtender.GetDefaultableString(reader, ordinalAirSpaceIndustryInd);
                    row.RecalledDiscontinuedCd = DataReaderExtender.GetDefaultableString(reader, ordinalRecalledDiscontinuedCd);
                    row.ProdOthersCd = DataReaderExtender.GetDefaultableString(reader, ordinalProdOthersCd);
                    row.LabelOthersCd = DataReaderExtender.GetDefaultableString(reader, ordinalLabelOthersCd);
                    // FixedId is read as a string, unlike the XSETID columns, which are Int32.
                    row.FixedId = DataReaderExtender.GetDefaultableString(reader, ordinalFixedId);
                    // The row is added only after every field is set. A failure on any column
                    // leaves it out and ends the load.
                    table.Add(row);
                }
            }
            // An empty table is returned when the header has no matching records.
            return table;
        }
    }
}
