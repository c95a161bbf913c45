/*
 * Reads the XSETPropertyScheduleQualifier records for one XSET header into an XSetTable of
 * PropertyScheduleQualifierRow objects. It follows the same sequence of query, ordinal lookup and
 * per-record copy as the other loaders here.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class PropertyScheduleQualifierLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<PropertyScheduleQualifierRow> table = new XSetTable<PropertyScheduleQualifierRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, QualifierTcd, QualifierInd, QualifierValue
                FROM XSETPropertyScheduleQualifier
                WHERE XSETHeaderID = @XSETHeaderID");

            // Binding @XSETHeaderID as SqlDbType.Int keeps the statement text constant for every
            // header ID.
            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                // Each GetOrdinal name must match a name in the SELECT list above. A mismatch
                // throws before any row is read.
                int indXSetID = reader.GetOrdinal("XSetID");
                int indParentXSETID = reader.GetOrdinal("ParentXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indQualifierTcd = reader.GetOrdinal("QualifierTcd");
                int indQualifierInd = reader.GetOrdinal("QualifierInd");
                int indQualifierValue = reader.GetOrdinal("QualifierValue");

                // With no matching records, the loop is skipped and the empty table is returned.
                while (reader.Read())
                {
                    PropertyScheduleQualifierRow row = new PropertyScheduleQualifierRow();
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(indParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    row.QualifierTcd = reader.GetDefaultableString(indQualifierTcd);
                    // QualifierInd is read as a string and QualifierValue as a nullable int, so
                    // the two columns use different helpers.
                    row.QualifierInd = reader.GetDefaultableString(indQualifierInd);
                    row.QualifierValue = reader.GetNullableInt32(indQualifierValue);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
