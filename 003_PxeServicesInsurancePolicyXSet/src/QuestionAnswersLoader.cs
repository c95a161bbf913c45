/*
 * Loads the XSETQuestionAnswers records of one XSET header into an XSetTable of QuestionAnswersRow
 * objects. Each row carries only its ID and three integer link columns.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class QuestionAnswersLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<QuestionAnswersRow> table = new XSetTable<QuestionAnswersRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PkgRefXSETId
                FROM XSETQuestionAnswers
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                int indXSetID = reader.GetOrdinal("XSetID");
                int indRefXSETID = reader.GetOrdinal("RefXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                // The name passed here matches the PkgRefXSETId casing used in the SELECT list and
                // on the row.
                int indPkgRefXSETId = reader.GetOrdinal("PkgRefXSETId");

                while (reader.Read())
                {
                    QuestionAnswersRow row = new QuestionAnswersRow();
                    // Only XSetID is read with plain GetInt32, which throws on NULL. The three
                    // link columns use the nullable int helper.
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.RefXSETID = reader.GetNullableInt32(indRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    row.PkgRefXSETId = reader.GetNullableInt32(indPkgRefXSETId);

                    table.Add(row);
                }
            }

            // An empty result still returns a table, just with no rows.
            return table;
        }
    }
}
