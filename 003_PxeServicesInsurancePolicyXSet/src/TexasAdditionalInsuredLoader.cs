/*
 * Collects the XSETTexasAdditionalInsured records for one XSET header into an XSetTable of
 * TexasAdditionalInsuredRow. Load binds the header ID as an Int parameter, executes the query
 * through CDatabase and resolves the eight column ordinals once. It then maps each record into a
 * new row and appends it to the table.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class TexasAdditionalInsuredLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // Like the shared-policy and statement-values loaders, this table links through
            // RefXSETID, not ParentXSETID. Unlike them, it selects no package reference column.
            const string sqlSelect = @"SELECT XSetID, RefXSETID, LinkInd, RelationShipInd, PropertyCovInd, LiabCovInd, OccupancyInd, InterestCd
                FROM XSETTexasAdditionalInsured
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            sqlParameter.Value = xsetHeaderID;

            XSetTable<TexasAdditionalInsuredRow> table = new XSetTable<TexasAdditionalInsuredRow>();
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxRefXSETID = dataReader.GetOrdinal("RefXSETID");
                // The ordinals are cached, so the per-row reads below use only index lookups.
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxRelationShipInd = dataReader.GetOrdinal("RelationShipInd");
                int idxPropertyCovInd = dataReader.GetOrdinal("PropertyCovInd");
                int idxLiabCovInd = dataReader.GetOrdinal("LiabCovInd");
                int idxOccupancyInd = dataReader.GetOrdinal("OccupancyInd");
                int idxInterestCd = dataReader.GetOrdinal("InterestCd");

                while (dataReader.Read())
                {
                    TexasAdditionalInsuredRow row = new TexasAdditionalInsuredRow();

                    // XSetID is read with GetInt32 and so cannot be NULL. The two link columns use
                    // the nullable Int32 reader.
                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.RefXSETID = dataReader.GetNullableInt32(idxRefXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    // The five remaining columns are indicator or code strings, copied through
                    // unchanged.
                    row.RelationShipInd = dataReader.GetDefaultableString(idxRelationShipInd);
                    row.PropertyCovInd = dataReader.GetDefaultableString(idxPropertyCovInd);
                    row.LiabCovInd = dataReader.GetDefaultableString(idxLiabCovInd);
                    row.OccupancyInd = dataReader.GetDefaultableString(idxOccupancyInd);
                    row.InterestCd = dataReader.GetDefaultableString(idxInterestCd);

                    table.Add(row);
                }
            }

            // The caller gets the table only after the reader has been disposed.
            return table;
        }
    }
}
