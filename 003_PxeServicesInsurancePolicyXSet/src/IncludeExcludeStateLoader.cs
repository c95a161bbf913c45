/*
 * Loads the XSETIncludeExcludeState rows of one XSet header into an
 * XSetTable<IncludeExcludeStateRow>, one row per reader row, each with its XSetID, an optional
 * LinkInd and two code strings. Load only copies values: it does not check that a state code or
 * include/exclude code is valid or unique, so repeated states for a header come through as
 * separate rows.
 */
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class IncludeExcludeStateLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<IncludeExcludeStateRow> xsetTable = new XSetTable<IncludeExcludeStateRow>();

            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, LinkInd, IncludedExcludedCd, StateCd
                FROM XSETIncludeExcludeState
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int includedExcludedCdOrdinal = reader.GetOrdinal("IncludedExcludedCd");
                int stateCdOrdinal = reader.GetOrdinal("StateCd");

                while (reader.Read())
                {
                    IncludeExcludeStateRow row = new IncludeExcludeStateRow();

                    // XSetID is read with plain GetInt32, so this column must not be NULL for any
                    // row of the header.
                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.IncludedExcludedCd = reader.GetDefaultableString(includedExcludedCdOrdinal);
                    row.StateCd = reader.GetDefaultableString(stateCdOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
