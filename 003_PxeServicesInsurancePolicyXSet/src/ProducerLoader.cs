/*
 * Copies each XSETProducer record for one header id into a ProducerRow and returns them in a typed
 * table. The steps are: bind the id as an int parameter, run the query through CDatabase, resolve
 * column indexes once, then map each record until Read returns false.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    public class ProducerLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<ProducerRow> table = new XSetTable<ProducerRow>();
            // The ten selected columns map one to one onto the GetOrdinal calls and row
            // assignments below. All three must change together.
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT XSetID, LinkInd, ContractNo, ProducerRoleCd, ProducerSubCd, PlacingOffice, FieldOfficeCd, NationalProducerNo, SignatureInd, SignatureDt\r\n                FROM XSETProducer\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter.Value = xsetHeaderID;
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                // GetOrdinal throws for a name not in the result, so a mismatch surfaces before
                // any record is mapped.
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalContractNo = reader.GetOrdinal("ContractNo");
                int ordinalProducerRoleCd = reader.GetOrdinal("ProducerRoleCd");
                int ordinalProducerSubCd = reader.GetOrdinal("ProducerSubCd");
                int ordinalPlacingOffice = reader.GetOrdinal("PlacingOffice");
                int ordinalFieldOfficeCd = reader.GetOrdinal("FieldOfficeCd");
                int ordinalNationalProducerNo = reader.GetOrdinal("NationalProducerNo");
                int ordinalSignatureInd = reader.GetOrdinal("SignatureInd");
                int ordinalSignatureDt = reader.GetOrdinal("SignatureDt");
                while (reader.Read())
                {
                    ProducerRow row = new ProducerRow();
                    // XSetID uses GetInt32 without null handling, so every producer record must
                    // have one.
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    row.LinkInd = DataReaderExtender.GetNullableInt32(reader, ordinalLinkInd);
                    // Contract, role, office and producer number columns are all copied as text
                    // through GetDefaultableString. Codes are stored as read, with no lookup or
                    // trimming in this method.
                    row.ContractNo = DataReaderExtender.GetDefaultableString(reader, ordinalContractNo);
                    row.ProducerRoleCd = DataReaderExtender.GetDefaultableString(reader, ordinalProducerRoleCd);
                    row.ProducerSubCd = DataReaderExtender.GetDefaultableString(reader, ordinalProducerSubCd);
                    row.PlacingOffice = DataReaderExtender.GetDefaultableString(reader, ordinalPlacingOffice);
                    row.FieldOfficeCd = DataReaderExtender.GetDefaultableString(reader, ordinalFieldOfficeCd);
                    row.NationalProducerNo = DataReaderExtender.GetDefaultableString(reader, ordinalNationalProducerNo);
                    // SignatureInd and SignatureDt are read independently. Nothing here requires a
                    // date when the indicator is set, or the reverse.
                    row.SignatureInd = DataReaderExtender.GetDefaultableString(reader, ordinalSignatureInd);
                    row.SignatureDt = DataReaderExtender.GetNullableDateTime(reader, ordinalSignatureDt);
                    table.Add(row);
                }
            }
            // When the header has no producer records, the table comes back empty rather than
            // null.
            return table;
        }
    }
}
