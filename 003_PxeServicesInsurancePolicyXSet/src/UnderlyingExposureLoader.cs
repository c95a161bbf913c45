/*
 * Reads the XSETUnderlyingExposure rows for one XSET header and returns them as an XSetTable of
 * UnderlyingExposureRow. A parameterized query runs through CDatabase, six column ordinals are
 * resolved once, and each record becomes a new row appended to the table.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class UnderlyingExposureLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<UnderlyingExposureRow>();

            const string sql = @"SELECT XSetID, ParentXSETID, LinkInd, CovExposure, CovExposureCd, Seq
                FROM XSETUnderlyingExposure
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand cmd = new SqlCommand(sql);
            SqlParameter parameter = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameter.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Ordinals are fetched by name once before reading. A name absent from the SELECT
                // list makes GetOrdinal throw.
                int idxXSetID = reader.GetOrdinal("XSetID");
                int idxParentXSETID = reader.GetOrdinal("ParentXSETID");
                int idxLinkInd = reader.GetOrdinal("LinkInd");
                int idxCovExposure = reader.GetOrdinal("CovExposure");
                int idxCovExposureCd = reader.GetOrdinal("CovExposureCd");
                int idxSeq = reader.GetOrdinal("Seq");

                while (reader.Read())
                {
                    var row = new UnderlyingExposureRow();
                    row.XSetID = reader.GetInt32(idxXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(idxLinkInd);
                    row.CovExposure = reader.GetDefaultableString(idxCovExposure);
                    row.CovExposureCd = reader.GetDefaultableString(idxCovExposureCd);
                    // Seq is read as a nullable integer. The query has no ORDER BY, so the rows
                    // are not sorted by Seq here.
                    row.Seq = reader.GetNullableInt32(idxSeq);

                    // A row is added only after all of its fields are set. An exception in any
                    // read ends the load without catching.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
