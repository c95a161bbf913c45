/*
 * Reads the XSETPropertyDamageInfo records of one header id and maps each into a
 * PropertyDamageInfoRow in a typed table. The id is bound as a parameter, the query runs through
 * the supplied CDatabase, column indexes are looked up before the first Read, and the using block
 * disposes the reader when mapping ends or throws.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    public class PropertyDamageInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<PropertyDamageInfoRow> table = new XSetTable<PropertyDamageInfoRow>();
            // The thirteen selected columns and the GetOrdinal names below must stay identical, or
            // GetOrdinal throws before any row is read.
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT XSetID, RefXSETID, LinkInd, LocNo, BldgNo, PropertyCd, PropertyDesc, OtherInsInd, PolicyNo, DamageDesc, EstmAmt, WhereSeenDesc, VehInd\r\n                FROM XSETPropertyDamageInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter.Value = xsetHeaderID;
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalRefXSETID = reader.GetOrdinal("RefXSETID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalLocNo = reader.GetOrdinal("LocNo");
                int ordinalBldgNo = reader.GetOrdinal("BldgNo");
                int ordinalPropertyCd = reader.GetOrdinal("PropertyCd");
                int ordinalPropertyDesc = reader.GetOrdinal("PropertyDesc");
                int ordinalOtherInsInd = reader.GetOrdinal("OtherInsInd");
                int ordinalPolicyNo = reader.GetOrdinal("PolicyNo");
                int ordinalDamageDesc = reader.GetOrdinal("DamageDesc");
                int ordinalEstmAmt = reader.GetOrdinal("EstmAmt");
                int ordinalWhereSeenDesc = reader.GetOrdinal("WhereSeenDesc");
                int ordinalVehInd = reader.GetOrdinal("VehInd");
                while (reader.Read())
                {
                    PropertyDamageInfoRow row = new PropertyDamageInfoRow();
                    // XSetID is read with plain GetInt32 and must have a value in each record.
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    row.RefXSETID = DataReaderExtender.GetNullableInt32(reader, ordinalRefXSETID);
                    row.LinkInd = DataReaderExtender.GetNullableInt32(reader, ordinalLinkInd);
                    // LocNo and BldgNo are read as strings, not numbers, so values such as leading
                    // zeros survive as stored text.
                    row.LocNo = DataReaderExtender.GetDefaultableString(reader, ordinalLocNo);
                    row.BldgNo = DataReaderExtender.GetDefaultableString(reader, ordinalBldgNo);
                    row.PropertyCd = DataReaderExtender.GetDefaultableString(reader, ordinalPropertyCd);
                    row.PropertyDesc = DataReaderExtender.GetDefaultableString(reader, ordinalPropertyDesc);
                    row.OtherInsInd = DataReaderExtender.GetDefaultableString(reader, ordinalOtherInsInd);
                    // This PolicyNo is copied as text from the damage record itself. No match
                    // against XSETPolicyInfo is made here.
                    row.PolicyNo = DataReaderExtender.GetDefaultableString(reader, ordinalPolicyNo);
                    row.DamageDesc = DataReaderExtender.GetDefaultableString(reader, ordinalDamageDesc);
                    // EstmAmt is the only numeric column besides the ids and is read as a nullable
                    // decimal, so a missing estimate still loads.
                    row.EstmAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalEstmAmt);
                    row.WhereSeenDesc = DataReaderExtender.GetDefaultableString(reader, ordinalWhereSeenDesc);
                    row.VehInd = DataReaderExtender.GetDefaultableString(reader, ordinalVehInd);
                    table.Add(row);
                }
            }
            // The returned table holds one row per matching record, or none.
            return table;
        }
    }
}
