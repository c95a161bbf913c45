/*
 * Loads the XSETBaseTerminal rows for one XSet header into an XSetTable of BaseTerminalRow and
 * returns it as XSetTableBase. It runs a header-filtered query through CDatabase, resolves each
 * column's position once, and maps every record to a new row added in reader order.
 */
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class BaseTerminalLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BaseTerminalRow> xsetTable = new XSetTable<BaseTerminalRow>();

            // Like the other Ref-style tables, this one uses RefXSETID rather than ParentXSETID.
            // Only rows whose XSETHeaderID matches the bound parameter are returned.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, TerminalName, DistFromGarage, NumVeh, SequenceNo, AvgVal, MaxVal, LiabLimit
                FROM XSETBaseTerminal
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter headerParm = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            headerParm.Value = xsetHeaderID;

            using (System.Data.IDataReader dr = database.ExecuteReader(cmd))
            {
                // Resolving positions here, outside the loop, means each record is read by index
                // rather than by name.
                int colXSetID = dr.GetOrdinal("XSetID");
                int colRefXSETID = dr.GetOrdinal("RefXSETID");
                int colLinkInd = dr.GetOrdinal("LinkInd");
                int colTerminalName = dr.GetOrdinal("TerminalName");
                int colDistFromGarage = dr.GetOrdinal("DistFromGarage");
                int colNumVeh = dr.GetOrdinal("NumVeh");
                int colSequenceNo = dr.GetOrdinal("SequenceNo");
                int colAvgVal = dr.GetOrdinal("AvgVal");
                int colMaxVal = dr.GetOrdinal("MaxVal");
                int colLiabLimit = dr.GetOrdinal("LiabLimit");

                while (dr.Read())
                {
                    BaseTerminalRow row = new BaseTerminalRow();
                    // XSetID has no null handling, so every record is expected to have a value in
                    // it.
                    row.XSetID = dr.GetInt32(colXSetID);
                    row.RefXSETID = dr.GetNullableInt32(colRefXSETID);
                    row.LinkInd = dr.GetNullableInt32(colLinkInd);
                    row.TerminalName = dr.GetDefaultableString(colTerminalName);
                    row.DistFromGarage = dr.GetNullableInt32(colDistFromGarage);
                    row.NumVeh = dr.GetNullableInt32(colNumVeh);
                    row.SequenceNo = dr.GetNullableInt32(colSequenceNo);
                    // AvgVal, MaxVal and LiabLimit are read with the Int32 helper, not the decimal
                    // one that some other loaders use for amounts, so their row properties take
                    // integer values.
                    row.AvgVal = dr.GetNullableInt32(colAvgVal);
                    row.MaxVal = dr.GetNullableInt32(colMaxVal);
                    row.LiabLimit = dr.GetNullableInt32(colLiabLimit);
                    xsetTable.Add(row);
                }
            }

            // A header with no terminal rows produces an empty table.
            return xsetTable;

        }
    }
}
