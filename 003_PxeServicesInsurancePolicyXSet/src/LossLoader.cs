/*
 * Reads the loss history rows for one XSET header, 25 columns each, into an XSetTable of LossRow
 * and returns it as XSetTableBase. The columns mix five value kinds: strings, nullable integers of
 * three widths, nullable dates and nullable decimals. A maintainer adding a column must therefore
 * pick the reader whose type matches the row property. The flow is the same as the other loaders:
 * bind the header ID, resolve ordinals once, then copy each reader record into a new row added in
 * reader order.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data;
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class LossLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<LossRow> lossTable = new XSetTable<LossRow>();

            SqlCommand cmd = new SqlCommand
            (@"SELECT XSetID, ParentXSETID, LinkInd, LossHistoryId, CovCd, LOBCd, LOBSubCd, LossDt, LossLocCd, LossLocNo, LossLocDesc, LossDesc, TotalPaidAmt, ProbableIncurredAmt, ClaimSettledInd, CatastropheCd, CatastropheNo, CatastropheLossInd, ClaimNoticeDt, ProbableEIAmt, TotalExpenseAmt, ClosedDt, AccConvRptYrs, TotalLossAmt, NumLosses
                FROM XSETLoss
                WHERE XSETHeaderID = @XSETHeaderID");
            
            // The header ID is bound as a typed Int parameter matching the @XSETHeaderID
            // placeholder.
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // All 25 ordinals are resolved up front, so the loop does no name lookups per row;
                // a name missing from the SELECT makes GetOrdinal throw here.
                int xsetIDIndex = reader.GetOrdinal("XSetID");
                int parentXSETIDIndex = reader.GetOrdinal("ParentXSETID");
                int linkIndIndex = reader.GetOrdinal("LinkInd");
                int lossHistoryIdIndex = reader.GetOrdinal("LossHistoryId");
                int covCdIndex = reader.GetOrdinal("CovCd");
                int lobCdIndex = reader.GetOrdinal("LOBCd");
                int lobSubCdIndex = reader.GetOrdinal("LOBSubCd");
                int lossDtIndex = reader.GetOrdinal("LossDt");
                int lossLocCdIndex = reader.GetOrdinal("LossLocCd");
                int lossLocNoIndex = reader.GetOrdinal("LossLocNo");
                int lossLocDescIndex = reader.GetOrdinal("LossLocDesc");
                int lossDescIndex = reader.GetOrdinal("LossDesc");
                int totalPaidAmtIndex = reader.GetOrdinal("TotalPaidAmt");
                int probableIncurredAmtIndex = reader.GetOrdinal("ProbableIncurredAmt");
                int claimSettledIndIndex = reader.GetOrdinal("ClaimSettledInd");
                int catastropheCdIndex = reader.GetOrdinal("CatastropheCd");
                int catastropheNoIndex = reader.GetOrdinal("CatastropheNo");
                int catastropheLossIndIndex = reader.GetOrdinal("CatastropheLossInd");
                int claimNoticeDtIndex = reader.GetOrdinal("ClaimNoticeDt");
                int probableEIAmtIndex = reader.GetOrdinal("ProbableEIAmt");
                int totalExpenseAmtIndex = reader.GetOrdinal("TotalExpenseAmt");
                int closedDtIndex = reader.GetOrdinal("ClosedDt");
                int accConvRptYrsIndex = reader.GetOrdinal("AccConvRptYrs");
                int totalLossAmtIndex = reader.GetOrdinal("TotalLossAmt");
                int numLossesIndex = reader.GetOrdinal("NumLosses");

                while (reader.Read())
                {
                    LossRow newRow = new LossRow();
                    // XSetID is the only column read with plain GetInt32, so the code expects it
                    // to be filled on every row.
                    newRow.XSetID = reader.GetInt32(xsetIDIndex);
                    newRow.ParentXSETID = reader.GetNullableInt32(parentXSETIDIndex);
                    newRow.LinkInd = reader.GetNullableInt32(linkIndIndex);
                    // LossHistoryId is a nullable 32-bit integer, kept apart from XSetID and
                    // ParentXSETID.
                    newRow.LossHistoryId = reader.GetNullableInt32(lossHistoryIdIndex);
                    newRow.CovCd = reader.GetDefaultableString(covCdIndex);
                    newRow.LOBCd = reader.GetDefaultableString(lobCdIndex);
                    newRow.LOBSubCd = reader.GetDefaultableString(lobSubCdIndex);
                    // LossDt, ClaimNoticeDt and ClosedDt are all read with the nullable date
                    // reader, each independently of the others.
                    newRow.LossDt = reader.GetNullableDateTime(lossDtIndex);
                    newRow.LossLocCd = reader.GetDefaultableString(lossLocCdIndex);
                    newRow.LossLocNo = reader.GetNullableInt32(lossLocNoIndex);
                    newRow.LossLocDesc = reader.GetDefaultableString(lossLocDescIndex);
                    newRow.LossDesc = reader.GetDefaultableString(lossDescIndex);
                    // The monetary columns TotalPaidAmt, ProbableIncurredAmt, ProbableEIAmt,
                    // TotalExpenseAmt and TotalLossAmt are all read as nullable decimals, and this
                    // code computes no total from the parts.
                    newRow.TotalPaidAmt = reader.GetNullableDecimal(totalPaidAmtIndex);
                    newRow.ProbableIncurredAmt = reader.GetNullableDecimal(probableIncurredAmtIndex);
                    // ClaimSettledInd and CatastropheLossInd are read as strings rather than
                    // booleans, so callers compare their text.
                    newRow.ClaimSettledInd = reader.GetDefaultableString(claimSettledIndIndex);
                    newRow.CatastropheCd = reader.GetDefaultableString(catastropheCdIndex);
                    newRow.CatastropheNo = reader.GetNullableInt32(catastropheNoIndex);
                    newRow.CatastropheLossInd = reader.GetDefaultableString(catastropheLossIndIndex);
                    newRow.ClaimNoticeDt = reader.GetNullableDateTime(claimNoticeDtIndex);
                    newRow.ProbableEIAmt = reader.GetNullableDecimal(probableEIAmtIndex);
                    newRow.TotalExpenseAmt = reader.GetNullableDecimal(totalExpenseAmtIndex);
                    newRow.ClosedDt = reader.GetNullableDateTime(closedDtIndex);
                    // AccConvRptYrs uses the byte reader, so the row holds a value from 0 to 255.
                    newRow.AccConvRptYrs = reader.GetNullableByte(accConvRptYrsIndex);
                    newRow.TotalLossAmt = reader.GetNullableDecimal(totalLossAmtIndex);
                    // NumLosses uses the 16-bit reader, so the row holds at most 32767.
                    newRow.NumLosses = reader.GetNullableInt16(numLossesIndex);

                    lossTable.Add(newRow);
                }
            }
            // Returns an empty table when the header has no loss rows.
            return lossTable;
        }
    }
}
