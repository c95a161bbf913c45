/*
 * Loads the XSETTaxIdentity rows of one XSET header into an XSetTable of TaxIdentityRow. Five
 * columns are read per record, through ordinals resolved once before the loop.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class TaxIdentityLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // Besides the three link columns shared with the other loaders, only TaxIdTcd and
            // TaxId are selected.
            const string sqlSelect = @"SELECT XSetID, ParentXSETID, LinkInd, TaxIdTcd, TaxId
                FROM XSETTaxIdentity
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            sqlParameter.Value = xsetHeaderID;

            XSetTable<TaxIdentityRow> table = new XSetTable<TaxIdentityRow>();
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxTaxIdTcd = dataReader.GetOrdinal("TaxIdTcd");
                int idxTaxId = dataReader.GetOrdinal("TaxId");

                while (dataReader.Read())
                {
                    TaxIdentityRow row = new TaxIdentityRow();

                    // XSetID must be non-null, since plain GetInt32 has no null handling.
                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.ParentXSETID = dataReader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    row.TaxIdTcd = dataReader.GetDefaultableString(idxTaxIdTcd);
                    // TaxId is kept as a string rather than a number, so this loader does not
                    // reinterpret its text.
                    row.TaxId = dataReader.GetDefaultableString(idxTaxId);

                    table.Add(row);
                }
            }

            // With no matching rows, the caller receives an empty table, not null.
            return table;
        }
    }
}
