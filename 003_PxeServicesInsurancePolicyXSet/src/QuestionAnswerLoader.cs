/*
 * Loads the XSETQuestionAnswer records of one XSET header into an XSetTable of QuestionAnswerRow
 * objects. Load binds the header ID, runs the query through the supplied CDatabase, caches eight
 * column ordinals and copies each record into a new row. This table is linked through ParentXSETID
 * and also carries VRefXSETID and PKGRefXSETID references.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class QuestionAnswerLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<QuestionAnswerRow> table = new XSetTable<QuestionAnswerRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, VRefXSETID, PKGRefXSETID, QuestionCd, YesNoCd, Explanation
                FROM XSETQuestionAnswer
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                // Ordinals are resolved once against the result set. Every name must also appear
                // in the SELECT list, or GetOrdinal throws.
                int indXSetID = reader.GetOrdinal("XSetID");
                int indParentXSETID = reader.GetOrdinal("ParentXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indVRefXSETID = reader.GetOrdinal("VRefXSETID");
                int indPKGRefXSETID = reader.GetOrdinal("PKGRefXSETID");
                int indQuestionCd = reader.GetOrdinal("QuestionCd");
                int indYesNoCd = reader.GetOrdinal("YesNoCd");
                int indExplanation = reader.GetOrdinal("Explanation");

                while (reader.Read())
                {
                    QuestionAnswerRow row = new QuestionAnswerRow();
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(indParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    // VRefXSETID and PKGRefXSETID are read with the same nullable int helper as
                    // the other link columns.
                    row.VRefXSETID = reader.GetNullableInt32(indVRefXSETID);
                    row.PKGRefXSETID = reader.GetNullableInt32(indPKGRefXSETID);
                    row.QuestionCd = reader.GetDefaultableString(indQuestionCd);
                    // YesNoCd is kept as a string rather than converted to a boolean.
                    row.YesNoCd = reader.GetDefaultableString(indYesNoCd);
                    row.Explanation = reader.GetDefaultableString(indExplanation);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
