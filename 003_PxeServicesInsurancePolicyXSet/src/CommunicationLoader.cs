/*
 * Loads every XSETCommunication row for one XSET header into a table of CommunicationRow objects.
 * It uses the same query, ordinal-lookup and row-copy sequence as the other loaders. The table
 * comes back empty rather than null when the header has no communication rows.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class CommunicationLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommunicationRow> table = new XSetTable<CommunicationRow>();

            // The eleven names here must match the GetOrdinal calls below one for one. A column
            // missing from this list makes its lookup throw before any row is read.
            SqlCommand command = new SqlCommand(
                @"SELECT XSetID, ParentXSETID, LinkInd, CommunicationTcd, CommunicationUseCd, URL, TimeToContact, ContactName, DataElement, Extension, PhoneTcd
                FROM XSETCommunication
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter paramXSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            paramXSETHeaderID.Value = xsetHeaderID;

            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                int xsetIDColumnOrdinal = reader.GetOrdinal("XSetID");
                int parentXSETIDColumnOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndColumnOrdinal = reader.GetOrdinal("LinkInd");
                int communicationTcdColumnOrdinal = reader.GetOrdinal("CommunicationTcd");
                int communicationUseCdColumnOrdinal = reader.GetOrdinal("CommunicationUseCd");
                int uRLColumnOrdinal = reader.GetOrdinal("URL");
                int timeToContactColumnOrdinal = reader.GetOrdinal("TimeToContact");
                int contactNameColumnOrdinal = reader.GetOrdinal("ContactName");
                int dataElementColumnOrdinal = reader.GetOrdinal("DataElement");
                int extensionColumnOrdinal = reader.GetOrdinal("Extension");
                int phoneTcdColumnOrdinal = reader.GetOrdinal("PhoneTcd");

                while (reader.Read())
                {
                    CommunicationRow row = new CommunicationRow();
                    // XSetID is the only column read with a non-nullable getter, so a NULL there
                    // stops the load while NULLs elsewhere do not.
                    row.XSetID = reader.GetInt32(xsetIDColumnOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDColumnOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndColumnOrdinal);
                    row.CommunicationTcd = reader.GetDefaultableString(communicationTcdColumnOrdinal);
                    row.CommunicationUseCd = reader.GetDefaultableString(communicationUseCdColumnOrdinal);
                    row.URL = reader.GetDefaultableString(uRLColumnOrdinal);
                    // TimeToContact goes through the DateTime getter, so the value carries a date
                    // part as well as a time.
                    row.TimeToContact = reader.GetNullableDateTime(timeToContactColumnOrdinal);
                    row.ContactName = reader.GetDefaultableString(contactNameColumnOrdinal);
                    row.DataElement = reader.GetDefaultableString(dataElementColumnOrdinal);
                    // Extension uses the decimal getter rather than the string getter used for the
                    // other contact fields.
                    row.Extension = reader.GetNullableDecimal(extensionColumnOrdinal);
                    row.PhoneTcd = reader.GetDefaultableString(phoneTcdColumnOrdinal);
                    table.Add(row);
                }
            }

            return table;

        }
    }
}
