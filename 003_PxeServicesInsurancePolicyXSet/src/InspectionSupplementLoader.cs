/*
 * Loads the XSETInspectionSupplement rows of one XSet header into an
 * XSetTable<InspectionSupplementRow>. Load runs one parameterised SELECT and resolves the eleven
 * column ordinals once. It then builds a row for each reader row, reading integers, a byte,
 * strings and decimals through the matching helpers. Each row points to its parent through a
 * nullable ParentXSETID and carries an IterationNo; Load neither sorts nor groups rows by these.
 */
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class InspectionSupplementLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<InspectionSupplementRow> xsetTable = new XSetTable<InspectionSupplementRow>();

            // No ORDER BY is used, so iterations of the same parent are not guaranteed to arrive
            // in IterationNo order.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, IterationNo, ZIPCd, LocMultiplier, LocMultiplierDt, BaseCostYr, ConstClsCd, BaseResdCostAmt, TotalABRCostAmt
                FROM XSETInspectionSupplement
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int iterationNoOrdinal = reader.GetOrdinal("IterationNo");
                int zIPCdOrdinal = reader.GetOrdinal("ZIPCd");
                int locMultiplierOrdinal = reader.GetOrdinal("LocMultiplier");
                int locMultiplierDtOrdinal = reader.GetOrdinal("LocMultiplierDt");
                int baseCostYrOrdinal = reader.GetOrdinal("BaseCostYr");
                int constClsCdOrdinal = reader.GetOrdinal("ConstClsCd");
                int baseResdCostAmtOrdinal = reader.GetOrdinal("BaseResdCostAmt");
                int totalABRCostAmtOrdinal = reader.GetOrdinal("TotalABRCostAmt");

                while (reader.Read())
                {
                    InspectionSupplementRow row = new InspectionSupplementRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.IterationNo = reader.GetNullableInt32(iterationNoOrdinal);
                    row.ZIPCd = reader.GetDefaultableString(zIPCdOrdinal);
                    // LocMultiplier is stored as a byte but exposed as int?. NULL stays null and a
                    // value widens without loss, for example 7 becomes 7, with a range of 0 to
                    // 255.
                    row.LocMultiplier = reader.GetNullableByte(locMultiplierOrdinal);
                    // LocMultiplierDt is read as a nullable int rather than as a DateTime, so
                    // whatever encoding the column uses passes through unchanged and is left to
                    // callers to interpret.
                    row.LocMultiplierDt = reader.GetNullableInt32(locMultiplierDtOrdinal);
                    row.BaseCostYr = reader.GetNullableInt32(baseCostYrOrdinal);
                    row.ConstClsCd = reader.GetDefaultableString(constClsCdOrdinal);
                    // Both cost amounts are nullable decimals, so a cost with no value is kept
                    // apart from a cost of zero.
                    row.BaseResdCostAmt = reader.GetNullableDecimal(baseResdCostAmtOrdinal);
                    row.TotalABRCostAmt = reader.GetNullableDecimal(totalABRCostAmtOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
