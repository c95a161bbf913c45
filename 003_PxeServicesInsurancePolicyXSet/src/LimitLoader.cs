/*
 * Reads the limit rows for one XSET header into an XSetTable of LimitRow and returns it as
 * XSetTableBase. It uses the same steps as the other table loaders: bind the header ID, resolve
 * ordinals by name once, and turn each reader record into one new row.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data;
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class LimitLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<LimitRow> limitTable = new XSetTable<LimitRow>();

            SqlCommand cmd = new SqlCommand
            (@"SELECT XSetID, ParentXSETID, LinkInd, LimitAppliesToCd, Seq, ValuationTcd, LimitAmt, LimitFac
                FROM XSETLimit
                WHERE XSETHeaderID = @XSETHeaderID");
            
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Each name here must also appear in the SELECT above, or GetOrdinal throws before
                // the loop starts.
                int xsetIDIndex = reader.GetOrdinal("XSetID");
                int parentXSETIDIndex = reader.GetOrdinal("ParentXSETID");
                int linkIndIndex = reader.GetOrdinal("LinkInd");
                int limitAppliesToCdIndex = reader.GetOrdinal("LimitAppliesToCd");
                int seqIndex = reader.GetOrdinal("Seq");
                int valuationTcdIndex = reader.GetOrdinal("ValuationTcd");
                int limitAmtIndex = reader.GetOrdinal("LimitAmt");
                int limitFacIndex = reader.GetOrdinal("LimitFac");

                while (reader.Read())
                {
                    LimitRow newRow = new LimitRow();
                    // XSetID is read with plain GetInt32, unlike the nullable helpers used for the
                    // other numeric columns.
                    newRow.XSetID = reader.GetInt32(xsetIDIndex);
                    newRow.ParentXSETID = reader.GetNullableInt32(parentXSETIDIndex);
                    newRow.LinkInd = reader.GetNullableInt32(linkIndIndex);
                    newRow.LimitAppliesToCd = reader.GetDefaultableString(limitAppliesToCdIndex);
                    // Seq goes through the 16-bit reader, so the row holds it as a short whose
                    // range is -32768 to 32767.
                    newRow.Seq = reader.GetNullableInt16(seqIndex);
                    newRow.ValuationTcd = reader.GetDefaultableString(valuationTcdIndex);
                    // LimitAmt and LimitFac are both read as nullable decimals, so fractional
                    // values such as a factor of 0.85 keep their precision in the row.
                    newRow.LimitAmt = reader.GetNullableDecimal(limitAmtIndex);
                    newRow.LimitFac = reader.GetNullableDecimal(limitFacIndex);

                    limitTable.Add(newRow);
                }
            }
            // Returns an empty table when no limit rows match the header.
            return limitTable;
        }
    }
}
