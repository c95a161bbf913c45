/*
 * Loads the XSETPropertyScheduleModifications records of one XSET header into an XSetTable of
 * PropertyScheduleModificationsRow objects. Load runs one parameterized SELECT through the given
 * CDatabase, caches the nine column ordinals, and builds and appends one row per record. Unlike
 * the schedule loader, this table is linked through ParentXSETID rather than RefXSETID.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class PropertyScheduleModificationsLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<PropertyScheduleModificationsRow> table = new XSetTable<PropertyScheduleModificationsRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, BlanketNo, BlanketInd, ExhibitedInd, InVaultInd, ProfCommlUseInd, QualifierTcd
                FROM XSETPropertyScheduleModifications
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            // The reader is disposed at the end of the using block whether the loop finishes or a
            // read throws.
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                int indXSetID = reader.GetOrdinal("XSetID");
                int indParentXSETID = reader.GetOrdinal("ParentXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indBlanketNo = reader.GetOrdinal("BlanketNo");
                int indBlanketInd = reader.GetOrdinal("BlanketInd");
                int indExhibitedInd = reader.GetOrdinal("ExhibitedInd");
                int indInVaultInd = reader.GetOrdinal("InVaultInd");
                int indProfCommlUseInd = reader.GetOrdinal("ProfCommlUseInd");
                int indQualifierTcd = reader.GetOrdinal("QualifierTcd");

                while (reader.Read())
                {
                    PropertyScheduleModificationsRow row = new PropertyScheduleModificationsRow();
                    // XSetID is required: plain GetInt32 throws on NULL, while the other columns
                    // use the SISNetUtilities nullable and defaultable helpers.
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(indParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    // BlanketNo is read as a nullable int, while BlanketInd beside it is read as a
                    // string.
                    row.BlanketNo = reader.GetNullableInt32(indBlanketNo);
                    row.BlanketInd = reader.GetDefaultableString(indBlanketInd);
                    row.ExhibitedInd = reader.GetDefaultableString(indExhibitedInd);
                    row.InVaultInd = reader.GetDefaultableString(indInVaultInd);
                    row.ProfCommlUseInd = reader.GetDefaultableString(indProfCommlUseInd);
                    row.QualifierTcd = reader.GetDefaultableString(indQualifierTcd);

                    // An empty result leaves the table with no rows, but it is still returned,
                    // never null.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
