/*
 * Reads every XSETSharedPolicyInfo row that belongs to one XSET header into a typed XSetTable and
 * returns it through the XSetTableLoaderBase contract. Load builds a parameterized SELECT and runs
 * it through the supplied CDatabase. It resolves each column's ordinal once, then copies each
 * record into a new SharedPolicyInfoRow and appends it to the table.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class SharedPolicyInfoLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// The returned table holds one row per matching record, in reader order. When the header
        /// has no rows the loop never runs, and an empty table comes back rather than null.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            const string sqlSelect = @"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, AnnGrsRcptAmt, PayrollAmt, CovToWallsCd, HDContractExpDt, DoorLockCd, ProtDevSmokeCd, BMCarrier, ServiceRetailPct
                FROM XSETSharedPolicyInfo
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            // The header ID is sent as a typed Int parameter instead of being pasted into the SQL
            // text.
            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            sqlParameter.Value = xsetHeaderID;

            XSetTable<SharedPolicyInfoRow> table = new XSetTable<SharedPolicyInfoRow>();
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                // Ordinals are looked up once, before the loop, so each row is read by index.
                // Every name here must match a column in the SELECT list, or GetOrdinal throws
                // before any row is read.
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxRefXSETID = dataReader.GetOrdinal("RefXSETID");
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxPKGRefXSETID = dataReader.GetOrdinal("PKGRefXSETID");
                int idxAnnGrsRcptAmt = dataReader.GetOrdinal("AnnGrsRcptAmt");
                int idxPayrollAmt = dataReader.GetOrdinal("PayrollAmt");
                int idxCovToWallsCd = dataReader.GetOrdinal("CovToWallsCd");
                int idxHDContractExpDt = dataReader.GetOrdinal("HDContractExpDt");
                int idxDoorLockCd = dataReader.GetOrdinal("DoorLockCd");
                int idxProtDevSmokeCd = dataReader.GetOrdinal("ProtDevSmokeCd");
                int idxBMCarrier = dataReader.GetOrdinal("BMCarrier");
                int idxServiceRetailPct = dataReader.GetOrdinal("ServiceRetailPct");

                while (dataReader.Read())
                {
                    SharedPolicyInfoRow row = new SharedPolicyInfoRow();

                    // XSetID is the only column read with plain GetInt32, so it must be non-null
                    // in every row. The other columns go through the nullable or defaultable
                    // readers.
                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.RefXSETID = dataReader.GetNullableInt32(idxRefXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    row.PKGRefXSETID = dataReader.GetNullableInt32(idxPKGRefXSETID);
                    row.AnnGrsRcptAmt = dataReader.GetNullableInt32(idxAnnGrsRcptAmt);
                    row.PayrollAmt = dataReader.GetNullableInt32(idxPayrollAmt);
                    row.CovToWallsCd = dataReader.GetDefaultableString(idxCovToWallsCd);
                    row.HDContractExpDt = dataReader.GetNullableDateTime(idxHDContractExpDt);
                    row.DoorLockCd = dataReader.GetDefaultableString(idxDoorLockCd);
                    row.ProtDevSmokeCd = dataReader.GetDefaultableString(idxProtDevSmokeCd);
                    row.BMCarrier = dataReader.GetDefaultableString(idxBMCarrier);
                    // ServiceRetailPct is read as Int16, unlike the Int32 amounts above. Changing
                    // the row property or the column type means changing this call to match.
                    row.ServiceRetailPct = dataReader.GetNullableInt16(idxServiceRetailPct);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
