namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Loads the underwriting question rows, XSETProductCompletedOpsUW, for one set header. Each
    /// row holds one question code with its yes/no answer and explanation.
    /// </summary>
    public class ProductCompletedOpsUWLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<ProductCompletedOpsUWRow> table1 = new XSetTable<ProductCompletedOpsUWRow>();
            // VRefXSETID is a second reference column next to RefXSETID. Both are nullable and
            // both are kept as read.
            System.Data.SqlClient.SqlCommand command1 = new System.Data.SqlClient.SqlCommand("SELECT XSetID, RefXSETID, LinkInd, VRefXSETID, QuestionCd, YesNoCd, Explanation\r\n                FROM XSETProductCompletedOpsUW\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter1 = command1.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter1.Value = xsetHeaderID;
            using (System.Data.IDataReader reader1 = database.ExecuteReader(command1))
            {
                int num1 = reader1.GetOrdinal("XSetID");
                int num2 = reader1.GetOrdinal("RefXSETID");
                int num3 = reader1.GetOrdinal("LinkInd");
                int num4 = reader1.GetOrdinal("VRefXSETID");
                int num5 = reader1.GetOrdinal("QuestionCd");
                int num6 = reader1.GetOrdinal("YesNoCd");
                int num7 = reader1.GetOrdinal("Explanation");
                while (reader1.Read())
                {
                    ProductCompletedOpsUWRow row1 = new ProductCompletedOpsUWRow();
                    // XSetID is required to be non-null. GetInt32 throws on DBNull.
                    row1.XSetID = reader1.GetInt32(num1);
                    row1.RefXSETID = DataReaderExtender.GetNullableInt32(reader1, num2);
                    row1.LinkInd = DataReaderExtender.GetNullableInt32(reader1, num3);
                    row1.VRefXSETID = DataReaderExtender.GetNullableInt32(reader1, num4);
                    row1.QuestionCd = DataReaderExtender.GetDefaultableString(reader1, num5);
                    // YesNoCd is kept as the raw string and is not turned into a bool, so the
                    // stored code values pass through unchanged.
                    row1.YesNoCd = DataReaderExtender.GetDefaultableString(reader1, num6);
                    row1.Explanation = DataReaderExtender.GetDefaultableString(reader1, num7);
                    table1.Add(row1);
                }
            }
            return table1;
        }
    }
}
