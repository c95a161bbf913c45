/*
 * Loads the XSETAutoLossNotice rows for one header into an XSetTable of AutoLossNoticeRow. It
 * follows the same steps as the other XSet loaders: a parameterized query, ordinals looked up
 * once, then one row object per record.
 */
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class AutoLossNoticeLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<AutoLossNoticeRow> xsetTable = new XSetTable<AutoLossNoticeRow>();

            // Besides RefXSETID, this table has a second reference column, PKGRefXSETID, and both
            // are read as nullable integers.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, RefNo, CertIssueDt
                FROM XSETAutoLossNotice
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter headerParm = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            headerParm.Value = xsetHeaderID;

            using (System.Data.IDataReader dr = database.ExecuteReader(cmd))
            {
                int colXSetID = dr.GetOrdinal("XSetID");
                int colRefXSETID = dr.GetOrdinal("RefXSETID");
                int colLinkInd = dr.GetOrdinal("LinkInd");
                int colPKGRefXSETID = dr.GetOrdinal("PKGRefXSETID");
                int colRefNo = dr.GetOrdinal("RefNo");
                int colCertIssueDt = dr.GetOrdinal("CertIssueDt");

                while (dr.Read())
                {
                    AutoLossNoticeRow row = new AutoLossNoticeRow();
                    // XSetID is read with no null check, so each record must carry one.
                    row.XSetID = dr.GetInt32(colXSetID);
                    row.RefXSETID = dr.GetNullableInt32(colRefXSETID);
                    row.LinkInd = dr.GetNullableInt32(colLinkInd);
                    row.PKGRefXSETID = dr.GetNullableInt32(colPKGRefXSETID);
                    row.RefNo = dr.GetDefaultableString(colRefNo);
                    // CertIssueDt is the only date column here, and it is read with the DateTime
                    // helper.
                    row.CertIssueDt = dr.GetNullableDateTime(colCertIssueDt);
                    xsetTable.Add(row);
                }
            }

            // The table is empty, not null, when no notices match the header.
            return xsetTable;

        }
    }
}
