/*
 * Loads the XSETPropertyScheduleRating records of one XSET header into an XSetTable of
 * PropertyScheduleRatingRow objects. It runs one parameterized query through the given CDatabase,
 * resolves the ordinals once, then builds and appends one row per record.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class PropertyScheduleRatingLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<PropertyScheduleRatingRow> table = new XSetTable<PropertyScheduleRatingRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, InVaultInd, MailingCounty, TerritoryCd
                FROM XSETPropertyScheduleRating
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            // The reader is created and disposed within this block, so the table is complete
            // before Load returns.
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                int indXSetID = reader.GetOrdinal("XSetID");
                int indRefXSETID = reader.GetOrdinal("RefXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indInVaultInd = reader.GetOrdinal("InVaultInd");
                int indMailingCounty = reader.GetOrdinal("MailingCounty");
                int indTerritoryCd = reader.GetOrdinal("TerritoryCd");

                // Rows keep the reader's order, which the query does not fix.
                while (reader.Read())
                {
                    PropertyScheduleRatingRow row = new PropertyScheduleRatingRow();
                    // A NULL XSetID makes GetInt32 throw, whereas RefXSETID and LinkInd go through
                    // the nullable int helper.
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.RefXSETID = reader.GetNullableInt32(indRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    row.InVaultInd = reader.GetDefaultableString(indInVaultInd);
                    // MailingCounty and TerritoryCd are both read as strings with the defaultable
                    // helper.
                    row.MailingCounty = reader.GetDefaultableString(indMailingCounty);
                    row.TerritoryCd = reader.GetDefaultableString(indTerritoryCd);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
