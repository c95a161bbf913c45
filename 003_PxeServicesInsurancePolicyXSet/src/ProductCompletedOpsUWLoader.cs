/*
 * Loads the XSETProductCompletedOpsUW records for one header id into a table of
 * ProductCompletedOpsUWRow objects. It runs the same pipeline as the other loaders: a
 * parameterized SELECT through CDatabase, a one-time ordinal lookup, then one new row per record
 * read.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    public class ProductCompletedOpsUWLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<ProductCompletedOpsUWRow> table = new XSetTable<ProductCompletedOpsUWRow>();
            // Seven columns are selected. The GetOrdinal names and assignments below must follow
            // this list.
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT XSetID, RefXSETID, LinkInd, VRefXSETID, QuestionCd, YesNoCd, Explanation\r\n                FROM XSETProductCompletedOpsUW\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter.Value = xsetHeaderID;
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalRefXSETID = reader.GetOrdinal("RefXSETID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalVRefXSETID = reader.GetOrdinal("VRefXSETID");
                int ordinalQuestionCd = reader.GetOrdinal("QuestionCd");
                int ordinalYesNoCd = reader.GetOrdinal("YesNoCd");
                int ordinalExplanation = reader.GetOrdinal("Explanation");
                while (reader.Read())
                {
                    ProductCompletedOpsUWRow row = new ProductCompletedOpsUWRow();
                    // XSetID must not be null in any record, because plain GetInt32 is used.
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    row.RefXSETID = DataReaderExtender.GetNullableInt32(reader, ordinalRefXSETID);
                    row.LinkInd = DataReaderExtender.GetNullableInt32(reader, ordinalLinkInd);
                    // VRefXSETID, like RefXSETID, is a nullable Int32 copied without any lookup of
                    // the record it refers to.
                    row.VRefXSETID = DataReaderExtender.GetNullableInt32(reader, ordinalVRefXSETID);
                    row.QuestionCd = DataReaderExtender.GetDefaultableString(reader, ordinalQuestionCd);
                    // YesNoCd and Explanation are copied as text. Nothing here ties an explanation
                    // to a particular answer code.
                    row.YesNoCd = DataReaderExtender.GetDefaultableString(reader, ordinalYesNoCd);
                    row.Explanation = DataReaderExtender.GetDefaultableString(reader, ordinalExplanation);
                    table.Add(row);
                }
            }
            // Zero matching records give an empty table.
            return table;
        }
    }
}
