/*
 * Reads the Marshall Swift section rows for one XSET header into an XSetTable of
 * MarshallSwiftSectionRow and returns it as XSetTableBase. Each row pairs a section number with a
 * section value under a ParentXSETID link.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data;
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class MarshallSwiftSectionLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<MarshallSwiftSectionRow> marshallSwiftSectionTable = new XSetTable<MarshallSwiftSectionRow>();

            SqlCommand cmd = new SqlCommand
            (@"SELECT XSetID, ParentXSETID, LinkInd, SectionNo, SectionVal
                FROM XSETMarshallSwiftSection
                WHERE XSETHeaderID = @XSETHeaderID");
            
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Ordinals are resolved once before the loop; a name missing from the SELECT makes
                // GetOrdinal throw here.
                int xsetIDIndex = reader.GetOrdinal("XSetID");
                int parentXSETIDIndex = reader.GetOrdinal("ParentXSETID");
                int linkIndIndex = reader.GetOrdinal("LinkInd");
                int sectionNoIndex = reader.GetOrdinal("SectionNo");
                int sectionValIndex = reader.GetOrdinal("SectionVal");

                while (reader.Read())
                {
                    MarshallSwiftSectionRow newRow = new MarshallSwiftSectionRow();
                    newRow.XSetID = reader.GetInt32(xsetIDIndex);
                    newRow.ParentXSETID = reader.GetNullableInt32(parentXSETIDIndex);
                    newRow.LinkInd = reader.GetNullableInt32(linkIndIndex);
                    // SectionNo and SectionVal are both nullable 32-bit integers, read
                    // independently of each other.
                    newRow.SectionNo = reader.GetNullableInt32(sectionNoIndex);
                    newRow.SectionVal = reader.GetNullableInt32(sectionValIndex);

                    marshallSwiftSectionTable.Add(newRow);
                }
            }
            // Returns an empty table when the header has no section rows.
            return marshallSwiftSectionTable;
        }
    }
}
