/*
 * Reads the XSETTestResult records of one XSET header into an XSetTable of TestResultRow. It
 * creates one row object per record, using column ordinals fetched once before the loop.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class TestResultLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // TestResult is selected alongside SpecificTestCd and stored as a string, so results
            // of any form pass through without being parsed.
            const string sqlSelect = @"SELECT XSetID, ParentXSETID, LinkInd, SpecificTestCd, TestResult
                FROM XSETTestResult
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            sqlParameter.Value = xsetHeaderID;

            XSetTable<TestResultRow> table = new XSetTable<TestResultRow>();
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                // A column name missing from the SELECT makes GetOrdinal throw before any row is
                // read.
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxSpecificTestCd = dataReader.GetOrdinal("SpecificTestCd");
                int idxTestResult = dataReader.GetOrdinal("TestResult");

                while (dataReader.Read())
                {
                    TestResultRow row = new TestResultRow();

                    // Only XSetID is read strictly; a NULL in it stops the load.
                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.ParentXSETID = dataReader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    row.SpecificTestCd = dataReader.GetDefaultableString(idxSpecificTestCd);
                    row.TestResult = dataReader.GetDefaultableString(idxTestResult);

                    table.Add(row);
                }
            }

            // With no results for the header, the table is empty rather than null.
            return table;
        }
    }
}
