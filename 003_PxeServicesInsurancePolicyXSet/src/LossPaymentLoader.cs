/*
 * Reads the loss payment rows for one XSET header into an XSetTable of LossPaymentRow and returns
 * it as XSetTableBase. Ordinals are resolved once by name, and each reader record becomes one row,
 * added in reader order.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data;
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class LossPaymentLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<LossPaymentRow> lossPaymentTable = new XSetTable<LossPaymentRow>();

            SqlCommand cmd = new SqlCommand
            (@"SELECT XSetID, ParentXSETID, LinkInd, CovCd, LossPymtAmt, LossPymtDeductible
                FROM XSETLossPayment
                WHERE XSETHeaderID = @XSETHeaderID");
            
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDIndex = reader.GetOrdinal("XSetID");
                int parentXSETIDIndex = reader.GetOrdinal("ParentXSETID");
                int linkIndIndex = reader.GetOrdinal("LinkInd");
                int covCdIndex = reader.GetOrdinal("CovCd");
                int lossPymtAmtIndex = reader.GetOrdinal("LossPymtAmt");
                int lossPymtDeductibleIndex = reader.GetOrdinal("LossPymtDeductible");

                while (reader.Read())
                {
                    LossPaymentRow newRow = new LossPaymentRow();
                    // XSetID uses plain GetInt32, so the code expects a value in that column on
                    // every row.
                    newRow.XSetID = reader.GetInt32(xsetIDIndex);
                    newRow.ParentXSETID = reader.GetNullableInt32(parentXSETIDIndex);
                    newRow.LinkInd = reader.GetNullableInt32(linkIndIndex);
                    newRow.CovCd = reader.GetDefaultableString(covCdIndex);
                    // The payment amount is read as a nullable decimal, but the deductible on the
                    // next line uses the 32-bit integer reader. The row therefore holds the two as
                    // different types, and any arithmetic combining them needs a conversion.
                    newRow.LossPymtAmt = reader.GetNullableDecimal(lossPymtAmtIndex);
                    newRow.LossPymtDeductible = reader.GetNullableInt32(lossPymtDeductibleIndex);

                    lossPaymentTable.Add(newRow);
                }
            }
            // Returns an empty table when no payment rows match the header.
            return lossPaymentTable;
        }
    }
}
