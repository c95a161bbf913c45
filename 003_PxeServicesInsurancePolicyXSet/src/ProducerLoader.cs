namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Loads the XSETProducer rows for one set header, one row per producer entry, in server order.
    /// </summary>
    public class ProducerLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<ProducerRow> table1 = new XSetTable<ProducerRow>();
            // The header ID is bound as a typed parameter. Column names here must match the
            // GetOrdinal lookups below.
            System.Data.SqlClient.SqlCommand command1 = new System.Data.SqlClient.SqlCommand("SELECT XSetID, LinkInd, ContractNo, ProducerRoleCd, ProducerSubCd, PlacingOffice, FieldOfficeCd, NationalProducerNo, SignatureInd, SignatureDt\r\n                FROM XSETProducer\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter1 = command1.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter1.Value = xsetHeaderID;
            using (System.Data.IDataReader reader1 = database.ExecuteReader(command1))
            {
                int num1 = reader1.GetOrdinal("XSetID");
                int num2 = reader1.GetOrdinal("LinkInd");
                int num3 = reader1.GetOrdinal("ContractNo");
                int num4 = reader1.GetOrdinal("ProducerRoleCd");
                int num5 = reader1.GetOrdinal("ProducerSubCd");
                int num6 = reader1.GetOrdinal("PlacingOffice");
                int num7 = reader1.GetOrdinal("FieldOfficeCd");
                int num8 = reader1.GetOrdinal("NationalProducerNo");
                int num9 = reader1.GetOrdinal("SignatureInd");
                int num10 = reader1.GetOrdinal("SignatureDt");
                while (reader1.Read())
                {
                    ProducerRow row1 = new ProducerRow();
                    // XSetID must be non-null, because GetInt32 throws on DBNull. The other
                    // columns fall back through the helpers.
                    row1.XSetID = reader1.GetInt32(num1);
                    row1.LinkInd = DataReaderExtender.GetNullableInt32(reader1, num2);
                    row1.ContractNo = DataReaderExtender.GetDefaultableString(reader1, num3);
                    row1.ProducerRoleCd = DataReaderExtender.GetDefaultableString(reader1, num4);
                    row1.ProducerSubCd = DataReaderExtender.GetDefaultableString(reader1, num5);
                    row1.PlacingOffice = DataReaderExtender.GetDefaultableString(reader1, num6);
                    row1.FieldOfficeCd = DataReaderExtender.GetDefaultableString(reader1, num7);
                    row1.NationalProducerNo = DataReaderExtender.GetDefaultableString(reader1, num8);
                    // SignatureInd and SignatureDt are read independently, so nothing here makes
                    // them agree with each other.
                    row1.SignatureInd = DataReaderExtender.GetDefaultableString(reader1, num9);
                    row1.SignatureDt = DataReaderExtender.GetNullableDateTime(reader1, num10);
                    table1.Add(row1);
                }
            }
            return table1;
        }
    }
}
