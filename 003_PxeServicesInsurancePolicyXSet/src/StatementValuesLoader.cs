/*
 * Turns every XSETStatementValues record for one XSET header into a StatementValuesRow in an
 * XSetTable. Load runs a header-filtered SELECT through CDatabase and caches the sixteen column
 * ordinals. For each record it fills a new row and appends it, and the reader is disposed before
 * the table is returned.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class StatementValuesLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // Adding a column takes three matching edits: this SELECT list, a GetOrdinal call and
            // an assignment in the loop. A name missing from the SELECT makes GetOrdinal throw.
            const string sqlSelect = @"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, EffDt, SubjectInsCd, ValuationCd, ClsCd, ItemDesc, ItemValAmt, Rate, PremAmt, CoInsPct, NumDays, InflationGuardPct, BlanketCovInd
                FROM XSETStatementValues
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            sqlParameter.Value = xsetHeaderID;

            XSetTable<StatementValuesRow> table = new XSetTable<StatementValuesRow>();
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                // Resolving ordinals here, outside the loop, means name lookups happen once per
                // query instead of once per row.
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxRefXSETID = dataReader.GetOrdinal("RefXSETID");
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxPKGRefXSETID = dataReader.GetOrdinal("PKGRefXSETID");
                int idxEffDt = dataReader.GetOrdinal("EffDt");
                int idxSubjectInsCd = dataReader.GetOrdinal("SubjectInsCd");
                int idxValuationCd = dataReader.GetOrdinal("ValuationCd");
                int idxClsCd = dataReader.GetOrdinal("ClsCd");
                int idxItemDesc = dataReader.GetOrdinal("ItemDesc");
                int idxItemValAmt = dataReader.GetOrdinal("ItemValAmt");
                int idxRate = dataReader.GetOrdinal("Rate");
                int idxPremAmt = dataReader.GetOrdinal("PremAmt");
                int idxCoInsPct = dataReader.GetOrdinal("CoInsPct");
                int idxNumDays = dataReader.GetOrdinal("NumDays");
                int idxInflationGuardPct = dataReader.GetOrdinal("InflationGuardPct");
                int idxBlanketCovInd = dataReader.GetOrdinal("BlanketCovInd");

                while (dataReader.Read())
                {
                    StatementValuesRow row = new StatementValuesRow();

                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.RefXSETID = dataReader.GetNullableInt32(idxRefXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    row.PKGRefXSETID = dataReader.GetNullableInt32(idxPKGRefXSETID);
                    row.EffDt = dataReader.GetNullableDateTime(idxEffDt);
                    row.SubjectInsCd = dataReader.GetDefaultableString(idxSubjectInsCd);
                    row.ValuationCd = dataReader.GetDefaultableString(idxValuationCd);
                    row.ClsCd = dataReader.GetDefaultableString(idxClsCd);
                    row.ItemDesc = dataReader.GetDefaultableString(idxItemDesc);
                    // ItemValAmt, Rate, PremAmt, CoInsPct and InflationGuardPct are taken as
                    // decimals and copied as read. The loader derives nothing from them; for
                    // example, PremAmt is never checked against ItemValAmt times Rate.
                    row.ItemValAmt = dataReader.GetNullableDecimal(idxItemValAmt);
                    row.Rate = dataReader.GetNullableDecimal(idxRate);
                    row.PremAmt = dataReader.GetNullableDecimal(idxPremAmt);
                    row.CoInsPct = dataReader.GetNullableDecimal(idxCoInsPct);
                    // NumDays is read as Int16, the only short in this row.
                    row.NumDays = dataReader.GetNullableInt16(idxNumDays);
                    row.InflationGuardPct = dataReader.GetNullableDecimal(idxInflationGuardPct);
                    row.BlanketCovInd = dataReader.GetDefaultableString(idxBlanketCovInd);

                    // Rows are appended in the order the reader returns them.
                    table.Add(row);
                }
            }

            // If no records match the header, the table returned is empty.
            return table;
        }
    }
}
