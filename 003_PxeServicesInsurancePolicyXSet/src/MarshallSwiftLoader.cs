/*
 * Reads the Marshall Swift rows for one XSET header into an XSetTable of MarshallSwiftRow and
 * returns it as XSetTableBase. Ordinals are resolved by name once, and then each reader record
 * fills one new row, added in reader order.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data;
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class MarshallSwiftLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<MarshallSwiftRow> marshallSwiftTable = new XSetTable<MarshallSwiftRow>();

            SqlCommand cmd = new SqlCommand
            (@"SELECT XSetID, ParentXSETID, LinkInd, SequenceNo, Series80Id, ElementId, FormatCd
                FROM XSETMarshallSwift
                WHERE XSETHeaderID = @XSETHeaderID");
            
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Each name here must be present in the SELECT above, or GetOrdinal throws before
                // any row is read.
                int xsetIDIndex = reader.GetOrdinal("XSetID");
                int parentXSETIDIndex = reader.GetOrdinal("ParentXSETID");
                int linkIndIndex = reader.GetOrdinal("LinkInd");
                int sequenceNoIndex = reader.GetOrdinal("SequenceNo");
                int series80IdIndex = reader.GetOrdinal("Series80Id");
                int elementIdIndex = reader.GetOrdinal("ElementId");
                int formatCdIndex = reader.GetOrdinal("FormatCd");

                while (reader.Read())
                {
                    MarshallSwiftRow newRow = new MarshallSwiftRow();
                    // XSetID uses plain GetInt32, so the code expects a value on every row.
                    newRow.XSetID = reader.GetInt32(xsetIDIndex);
                    newRow.ParentXSETID = reader.GetNullableInt32(parentXSETIDIndex);
                    newRow.LinkInd = reader.GetNullableInt32(linkIndIndex);
                    newRow.SequenceNo = reader.GetNullableInt32(sequenceNoIndex);
                    // Series80Id and ElementId are read as strings despite their names, so lookups
                    // on them compare text rather than numbers.
                    newRow.Series80Id = reader.GetDefaultableString(series80IdIndex);
                    newRow.ElementId = reader.GetDefaultableString(elementIdIndex);
                    newRow.FormatCd = reader.GetDefaultableString(formatCdIndex);

                    marshallSwiftTable.Add(newRow);
                }
            }
            // Returns an empty table when no rows match the header.
            return marshallSwiftTable;
        }
    }
}
