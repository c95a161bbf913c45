/*
 * Loads the XSETBinder rows for one XSet header into an XSetTable of BinderRow and returns it as
 * XSetTableBase. Load binds the header ID as a typed parameter, executes the query through the
 * supplied CDatabase and looks up every column ordinal once. It then builds one BinderRow per
 * record and appends it. No state is kept between calls.
 */
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class BinderLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BinderRow> xsetTable = new XSetTable<BinderRow>();

            // The effective and expiration moments each come as two columns: a date (EffDt, ExpDt)
            // and a separate time (EffectiveTime, ExpirationTime). Rows are limited to the given
            // header and are not sorted.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, AgencyBinderNo, NewBinderInd, BinderPurposeCd, FrmNo, NonSCInd, EffDt, EffectiveTime, ExpDt, ExpirationTime, InsSelUMInd, InsSelUNDUMInd
                FROM XSETBinder
                WHERE XSETHeaderID = @XSETHeaderID");
            // The parameter name must match @XSETHeaderID in the query.
            SqlParameter headerParm = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            headerParm.Value = xsetHeaderID;

            using (System.Data.IDataReader dr = database.ExecuteReader(cmd))
            {
                // Ordinals are resolved once before reading starts, so a missing column fails
                // before any row is built.
                int colXSetID = dr.GetOrdinal("XSetID");
                int colParentXSETID = dr.GetOrdinal("ParentXSETID");
                int colLinkInd = dr.GetOrdinal("LinkInd");
                int colAgencyBinderNo = dr.GetOrdinal("AgencyBinderNo");
                int colNewBinderInd = dr.GetOrdinal("NewBinderInd");
                int colBinderPurposeCd = dr.GetOrdinal("BinderPurposeCd");
                int colFrmNo = dr.GetOrdinal("FrmNo");
                int colNonSCInd = dr.GetOrdinal("NonSCInd");
                int colEffDt = dr.GetOrdinal("EffDt");
                int colEffectiveTime = dr.GetOrdinal("EffectiveTime");
                int colExpDt = dr.GetOrdinal("ExpDt");
                int colExpirationTime = dr.GetOrdinal("ExpirationTime");
                int colInsSelUMInd = dr.GetOrdinal("InsSelUMInd");
                int colInsSelUNDUMInd = dr.GetOrdinal("InsSelUNDUMInd");

                while (dr.Read())
                {
                    BinderRow row = new BinderRow();
                    // XSetID is read with no null check, so each binder row must have one.
                    row.XSetID = dr.GetInt32(colXSetID);
                    row.ParentXSETID = dr.GetNullableInt32(colParentXSETID);
                    row.LinkInd = dr.GetNullableInt32(colLinkInd);
                    row.AgencyBinderNo = dr.GetDefaultableString(colAgencyBinderNo);
                    row.NewBinderInd = dr.GetDefaultableString(colNewBinderInd);
                    row.BinderPurposeCd = dr.GetDefaultableString(colBinderPurposeCd);
                    row.FrmNo = dr.GetDefaultableString(colFrmNo);
                    row.NonSCInd = dr.GetDefaultableString(colNonSCInd);
                    // EffDt and ExpDt go through the DateTime helper, while EffectiveTime and
                    // ExpirationTime are read as strings. This loader keeps the date and the time
                    // in separate properties and does not combine them.
                    row.EffDt = dr.GetNullableDateTime(colEffDt);
                    row.EffectiveTime = dr.GetDefaultableString(colEffectiveTime);
                    row.ExpDt = dr.GetNullableDateTime(colExpDt);
                    row.ExpirationTime = dr.GetDefaultableString(colExpirationTime);
                    row.InsSelUMInd = dr.GetDefaultableString(colInsSelUMInd);
                    row.InsSelUNDUMInd = dr.GetDefaultableString(colInsSelUNDUMInd);
                    xsetTable.Add(row);
                }
            }

            // The table is empty, not null, when the header has no binder rows.
            return xsetTable;

        }
    }
}
