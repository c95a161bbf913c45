namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Loads the XSETPropertyDamageInfo rows for one set header. RefXSETID may link a row to
    /// another record in the same set.
    /// </summary>
    public class PropertyDamageInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<PropertyDamageInfoRow> table1 = new XSetTable<PropertyDamageInfoRow>();
            // These column names must match the GetOrdinal calls. A mismatch throws before the
            // first row is read.
            System.Data.SqlClient.SqlCommand command1 = new System.Data.SqlClient.SqlCommand("SELECT XSetID, RefXSETID, LinkInd, LocNo, BldgNo, PropertyCd, PropertyDesc, OtherInsInd, PolicyNo, DamageDesc, EstmAmt, WhereSeenDesc, VehInd\r\n                FROM XSETPropertyDamageInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter1 = command1.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter1.Value = xsetHeaderID;
            using (System.Data.IDataReader reader1 = database.ExecuteReader(command1))
            {
                int num1 = reader1.GetOrdinal("XSetID");
                int num2 = reader1.GetOrdinal("RefXSETID");
                int num3 = reader1.GetOrdinal("LinkInd");
                int num4 = reader1.GetOrdinal("LocNo");
                int num5 = reader1.GetOrdinal("BldgNo");
                int num6 = reader1.GetOrdinal("PropertyCd");
                int num7 = reader1.GetOrdinal("PropertyDesc");
                int num8 = reader1.GetOrdinal("OtherInsInd");
                int num9 = reader1.GetOrdinal("PolicyNo");
                int num10 = reader1.GetOrdinal("DamageDesc");
                int num11 = reader1.GetOrdinal("EstmAmt");
                int num12 = reader1.GetOrdinal("WhereSeenDesc");
                int num13 = reader1.GetOrdinal("VehInd");
                while (reader1.Read())
                {
                    PropertyDamageInfoRow row1 = new PropertyDamageInfoRow();
                    // A NULL XSetID throws, since it is read without a null-tolerant helper.
                    row1.XSetID = reader1.GetInt32(num1);
                    row1.RefXSETID = DataReaderExtender.GetNullableInt32(reader1, num2);
                    row1.LinkInd = DataReaderExtender.GetNullableInt32(reader1, num3);
                    // LocNo and BldgNo are read as strings, not numbers, so any leading zeros
                    // survive.
                    row1.LocNo = DataReaderExtender.GetDefaultableString(reader1, num4);
                    row1.BldgNo = DataReaderExtender.GetDefaultableString(reader1, num5);
                    row1.PropertyCd = DataReaderExtender.GetDefaultableString(reader1, num6);
                    row1.PropertyDesc = DataReaderExtender.GetDefaultableString(reader1, num7);
                    row1.OtherInsInd = DataReaderExtender.GetDefaultableString(reader1, num8);
                    row1.PolicyNo = DataReaderExtender.GetDefaultableString(reader1, num9);
                    row1.DamageDesc = DataReaderExtender.GetDefaultableString(reader1, num10);
                    // EstmAmt stays null when no estimate is stored, so callers must not treat it
                    // as zero.
                    row1.EstmAmt = DataReaderExtender.GetNullableDecimal(reader1, num11);
                    row1.WhereSeenDesc = DataReaderExtender.GetDefaultableString(reader1, num12);
                    row1.VehInd = DataReaderExtender.GetDefaultableString(reader1, num13);
                    table1.Add(row1);
                }
            }
            return table1;
        }
    }
}
