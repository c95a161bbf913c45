/*
 * Pulls the XSETStateSupplementInfo rows for one XSET header into an XSetTable of
 * StateSupplementInfoRow. A parameterized query runs through CDatabase and ordinals are resolved
 * once. Each record becomes one row object, added to the table in reader order.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class StateSupplementInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The WHERE clause limits results to a single header. There is no ORDER BY, so row
            // order in the table is whatever the server returns.
            const string sqlSelect = @"SELECT XSetID, RefXSETID, LinkInd, PkgRefXSETID, StateCd, WorkPerformedPct, NumEmp, NumLoc, CompanyCd, RtDt
                FROM XSETStateSupplementInfo
                WHERE XSETHeaderID = @XSETHeaderID";

            // The command is created without a connection and handed to CDatabase.ExecuteReader,
            // which runs it.
            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            sqlParameter.Value = xsetHeaderID;

            XSetTable<StateSupplementInfoRow> table = new XSetTable<StateSupplementInfoRow>();
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxRefXSETID = dataReader.GetOrdinal("RefXSETID");
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxPkgRefXSETID = dataReader.GetOrdinal("PkgRefXSETID");
                int idxStateCd = dataReader.GetOrdinal("StateCd");
                int idxWorkPerformedPct = dataReader.GetOrdinal("WorkPerformedPct");
                int idxNumEmp = dataReader.GetOrdinal("NumEmp");
                int idxNumLoc = dataReader.GetOrdinal("NumLoc");
                int idxCompanyCd = dataReader.GetOrdinal("CompanyCd");
                int idxRtDt = dataReader.GetOrdinal("RtDt");

                while (dataReader.Read())
                {
                    StateSupplementInfoRow row = new StateSupplementInfoRow();

                    // Only XSetID is read without a null-tolerant reader, so a NULL there fails
                    // the load for the whole header.
                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.RefXSETID = dataReader.GetNullableInt32(idxRefXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    row.PkgRefXSETID = dataReader.GetNullableInt32(idxPkgRefXSETID);
                    row.StateCd = dataReader.GetDefaultableString(idxStateCd);
                    // WorkPerformedPct is a decimal, while NumEmp and NumLoc are Int32 counts.
                    // RtDt comes back through the nullable DateTime reader.
                    row.WorkPerformedPct = dataReader.GetNullableDecimal(idxWorkPerformedPct);
                    row.NumEmp = dataReader.GetNullableInt32(idxNumEmp);
                    row.NumLoc = dataReader.GetNullableInt32(idxNumLoc);
                    row.CompanyCd = dataReader.GetDefaultableString(idxCompanyCd);
                    row.RtDt = dataReader.GetNullableDateTime(idxRtDt);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
