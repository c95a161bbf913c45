namespace PxeServices.Insurance.Policy.XSet
{
    using System;

    /// <summary>
    /// Loads the XSETPorchInfo rows for one set header. ParentXSETID ties each porch row to the
    /// XSetID of another row in the same set.
    /// </summary>
    public class PorchInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<PorchInfoRow> table1 = new XSetTable<PorchInfoRow>();
            // SELECT and GetOrdinal names must match. A column renamed in one place and not the
            // other throws at GetOrdinal.
            System.Data.SqlClient.SqlCommand command1 = new System.Data.SqlClient.SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, BasementInd, SurfaceArea, SurfaceAreaUnitCd, StoopArea, NumPorches, NumStories, PorchTcd, BreezewayTcd, FoundationCd, BaseCostAmt, Type\r\n                FROM XSETPorchInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter1 = command1.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter1.Value = xsetHeaderID;
            using (System.Data.IDataReader reader1 = database.ExecuteReader(command1))
            {
                // The ordinals are fixed for this result set and looked up once, ahead of the row
                // loop.
                int num1 = reader1.GetOrdinal("XSetID");
                int num2 = reader1.GetOrdinal("ParentXSETID");
                int num3 = reader1.GetOrdinal("LinkInd");
                int num4 = reader1.GetOrdinal("BasementInd");
                int num5 = reader1.GetOrdinal("SurfaceArea");
                int num6 = reader1.GetOrdinal("SurfaceAreaUnitCd");
                int num7 = reader1.GetOrdinal("StoopArea");
                int num8 = reader1.GetOrdinal("NumPorches");
                int num9 = reader1.GetOrdinal("NumStories");
                int num10 = reader1.GetOrdinal("PorchTcd");
                int num11 = reader1.GetOrdinal("BreezewayTcd");
                int num12 = reader1.GetOrdinal("FoundationCd");
                int num13 = reader1.GetOrdinal("BaseCostAmt");
                int num14 = reader1.GetOrdinal("Type");
                while (reader1.Read())
                {
                    PorchInfoRow row1 = new PorchInfoRow();
                    // A NULL XSetID throws here, since XSetID is the one column not read through a
                    // helper.
                    row1.XSetID = reader1.GetInt32(num1);
                    row1.ParentXSETID = DataReaderExtender.GetNullableInt32(reader1, num2);
                    row1.LinkInd = DataReaderExtender.GetNullableInt32(reader1, num3);
                    row1.BasementInd = DataReaderExtender.GetDefaultableString(reader1, num4);
                    row1.SurfaceArea = DataReaderExtender.GetNullableDecimal(reader1, num5);
                    row1.SurfaceAreaUnitCd = DataReaderExtender.GetDefaultableString(reader1, num6);
                    // StoopArea is read as Int32 and SurfaceArea as decimal. Changing either
                    // column's SQL type needs a matching change to the helper used.
                    row1.StoopArea = DataReaderExtender.GetNullableInt32(reader1, num7);
                    row1.NumPorches = DataReaderExtender.GetNullableInt32(reader1, num8);
                    // NumStories is read as a decimal, not an integer, so fractional story counts
                    // come through.
                    row1.NumStories = DataReaderExtender.GetNullableDecimal(reader1, num9);
                    row1.PorchTcd = DataReaderExtender.GetDefaultableString(reader1, num10);
                    row1.BreezewayTcd = DataReaderExtender.GetDefaultableString(reader1, num11);
                    row1.FoundationCd = DataReaderExtender.GetDefaultableString(reader1, num12);
                    row1.BaseCostAmt = DataReaderExtender.GetNullableDecimal(reader1, num13);
                    row1.Type = DataReaderExtender.GetDefaultableString(reader1, num14);
                    table1.Add(row1);
                }
            }
            return table1;
        }
    }
}
