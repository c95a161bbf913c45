/*
 * Loads the XSETValueReporting rows for one XSET header into an XSetTable of ValueReportingRow,
 * returned through the XSetTableBase override. The query runs through CDatabase with the header ID
 * as an Int parameter. The eleven column ordinals are found once, and each record is then copied
 * into a new row that is added to the table.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class ValueReportingLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<ValueReportingRow>();

            // Unlike the neighbouring loaders, the second column here is RefXSETID rather than
            // ParentXSETID. The row's reference field therefore has that name.
            const string sql = @"SELECT XSetID, RefXSETID, LinkInd, SubjectInsCd, AvgPremisesVal, AvgOtherLocVal, AvgAAIVal, AvgNOALimit, AvgPremisesVal2, AvgPremisesVal3, AvgNOAAggAmt
                FROM XSETValueReporting
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand cmd = new SqlCommand(sql);
            SqlParameter parameter = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameter.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Ordinals are looked up by name before the loop. The names must match the SELECT
                // list, or GetOrdinal throws before any row is read.
                int idxXSetID = reader.GetOrdinal("XSetID");
                int idxRefXSETID = reader.GetOrdinal("RefXSETID");
                int idxLinkInd = reader.GetOrdinal("LinkInd");
                int idxSubjectInsCd = reader.GetOrdinal("SubjectInsCd");
                int idxAvgPremisesVal = reader.GetOrdinal("AvgPremisesVal");
                int idxAvgOtherLocVal = reader.GetOrdinal("AvgOtherLocVal");
                int idxAvgAAIVal = reader.GetOrdinal("AvgAAIVal");
                int idxAvgNOALimit = reader.GetOrdinal("AvgNOALimit");
                int idxAvgPremisesVal2 = reader.GetOrdinal("AvgPremisesVal2");
                int idxAvgPremisesVal3 = reader.GetOrdinal("AvgPremisesVal3");
                int idxAvgNOAAggAmt = reader.GetOrdinal("AvgNOAAggAmt");

                while (reader.Read())
                {
                    var row = new ValueReportingRow();
                    row.XSetID = reader.GetInt32(idxXSetID);
                    row.RefXSETID = reader.GetNullableInt32(idxRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(idxLinkInd);
                    row.SubjectInsCd = reader.GetDefaultableString(idxSubjectInsCd);
                    // The first four Avg columns use the decimal helper. Each helper's return type
                    // must fit its row property.
                    row.AvgPremisesVal = reader.GetNullableDecimal(idxAvgPremisesVal);
                    row.AvgOtherLocVal = reader.GetNullableDecimal(idxAvgOtherLocVal);
                    row.AvgAAIVal = reader.GetNullableDecimal(idxAvgAAIVal);
                    row.AvgNOALimit = reader.GetNullableDecimal(idxAvgNOALimit);
                    // AvgPremisesVal2, AvgPremisesVal3 and AvgNOAAggAmt are read with the Int32
                    // helper, not the decimal one used for the Avg columns above.
                    row.AvgPremisesVal2 = reader.GetNullableInt32(idxAvgPremisesVal2);
                    row.AvgPremisesVal3 = reader.GetNullableInt32(idxAvgPremisesVal3);
                    row.AvgNOAAggAmt = reader.GetNullableInt32(idxAvgNOAAggAmt);

                    // Rows are appended in reader order. The query has no ORDER BY, so that order
                    // is whatever the server returns.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
