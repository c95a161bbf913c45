/*
 * Loads the XSETUnscheduledEquipment rows for one XSET header into an XSetTable of
 * UnscheduledEquipmentRow. The header ID goes in as an Int parameter to a single SELECT run
 * through CDatabase. Seven ordinals are resolved once, and each record is then copied into a new
 * row.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class UnscheduledEquipmentLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<UnscheduledEquipmentRow>();

            const string sql = @"SELECT XSetID, ParentXSETID, LinkInd, EquipmentDesc, MaxItems, InsAmt, CoIns
                FROM XSETUnscheduledEquipment
                WHERE XSETHeaderID = @XSETHeaderID";

            // The command holds only text and a parameter; it is executed through CDatabase below.
            SqlCommand cmd = new SqlCommand(sql);
            SqlParameter parameter = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameter.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int idxXSetID = reader.GetOrdinal("XSetID");
                int idxParentXSETID = reader.GetOrdinal("ParentXSETID");
                int idxLinkInd = reader.GetOrdinal("LinkInd");
                int idxEquipmentDesc = reader.GetOrdinal("EquipmentDesc");
                int idxMaxItems = reader.GetOrdinal("MaxItems");
                int idxInsAmt = reader.GetOrdinal("InsAmt");
                int idxCoIns = reader.GetOrdinal("CoIns");

                while (reader.Read())
                {
                    var row = new UnscheduledEquipmentRow();
                    // XSetID is read with the plain GetInt32, so a NULL there throws. The other
                    // six columns use nullable or defaultable helpers.
                    row.XSetID = reader.GetInt32(idxXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(idxLinkInd);
                    row.EquipmentDesc = reader.GetDefaultableString(idxEquipmentDesc);
                    row.MaxItems = reader.GetNullableInt32(idxMaxItems);
                    row.InsAmt = reader.GetNullableDecimal(idxInsAmt);
                    // CoIns and MaxItems are read as integers, while InsAmt uses the decimal
                    // helper.
                    row.CoIns = reader.GetNullableInt32(idxCoIns);

                    table.Add(row);
                }
            }

            // An empty result produces an empty table, not null.
            return table;
        }
    }
}
