/*
 * Reads XSETEquipmentGroupCoverage rows for one header into EquipmentGroupCoverageRow objects. It
 * selects only the key columns plus two operation code strings and returns the filled XSetTable.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using PxeServices;
    using SISNetUtilities;
    using System.Data;
    using System.Data.SqlClient;

    public class EquipmentGroupCoverageLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<EquipmentGroupCoverageRow> table = new XSetTable<EquipmentGroupCoverageRow>();

            //
            // Load rows from database
            //
            var command = new SqlCommand(
@"SELECT XSetID, ParentXSETID, LinkInd, OperationType, OperationTerritory
                FROM XSETEquipmentGroupCoverage
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header id goes in as a typed Int parameter, so it is never spliced into the SQL
            // text.
            var idParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            idParam.Value = xsetHeaderID;

            using (var r = database.ExecuteReader(command))
            {
                // Column positions are fetched once before the loop; a name missing from the
                // SELECT list makes GetOrdinal throw.
                int xsetID                      = r.GetOrdinal("XSetID");
                int parentXSETID                = r.GetOrdinal("ParentXSETID");
                int linkInd                     = r.GetOrdinal("LinkInd");
                int operationType               = r.GetOrdinal("OperationType");
                int operationTerritory          = r.GetOrdinal("OperationTerritory");

                while (r.Read())
                {
                    var row = new EquipmentGroupCoverageRow();
                    row.XSetID                  = r.GetInt32(xsetID);
                    row.ParentXSETID            = r.GetNullableInt32(parentXSETID);
                    row.LinkInd                 = r.GetNullableInt32(linkInd);
                    // Both operation fields go through GetDefaultableString, the same helper every
                    // loader here uses for text columns.
                    row.OperationType           = r.GetDefaultableString(operationType);
                    row.OperationTerritory      = r.GetDefaultableString(operationTerritory);
                    
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
