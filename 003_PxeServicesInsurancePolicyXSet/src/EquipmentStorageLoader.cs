/*
 * Loads XSETEquipmentStorage rows for a given header into EquipmentStorageRow objects. It runs one
 * parameterized query and resolves the ordinals once, then appends one row object per record to an
 * XSetTable that it returns, possibly empty.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using PxeServices;
    using SISNetUtilities;
    using System.Data;
    using System.Data.SqlClient;

    public class EquipmentStorageLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<EquipmentStorageRow> table = new XSetTable<EquipmentStorageRow>();

            //
            // Load rows from database
            //
            var command = new SqlCommand(
@"SELECT XSetID, ParentXSETID, LinkInd, NumMonths, MaxValInBldg, MaxValOutsideBldg, SecurityType
                FROM XSETEquipmentStorage
                WHERE XSETHeaderID = @XSETHeaderID");
            var idParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            idParam.Value = xsetHeaderID;

            // The using block releases the reader whether the loop finishes or a getter throws.
            using (var r = database.ExecuteReader(command))
            {
                int xsetID                      = r.GetOrdinal("XSetID");
                int parentXSETID                = r.GetOrdinal("ParentXSETID");
                int linkInd                     = r.GetOrdinal("LinkInd");
                int numMonths                   = r.GetOrdinal("NumMonths");
                int maxValInBldg                = r.GetOrdinal("MaxValInBldg");
                int maxValOutsideBldg           = r.GetOrdinal("MaxValOutsideBldg");
                int securityType                = r.GetOrdinal("SecurityType");

                while (r.Read())
                {
                    var row = new EquipmentStorageRow();
                    row.XSetID                  = r.GetInt32(xsetID);
                    row.ParentXSETID            = r.GetNullableInt32(parentXSETID);
                    row.LinkInd                 = r.GetNullableInt32(linkInd);
                    // NumMonths is read as a nullable Int16, so its column is expected to be a
                    // 16-bit integer type, unlike the Int32 value columns below.
                    row.NumMonths               = r.GetNullableInt16(numMonths);
                    // The two maximum value columns are read as whole-number Int32 values rather
                    // than decimals, so the row carries no fractional amounts for them.
                    row.MaxValInBldg            = r.GetNullableInt32(maxValInBldg);
                    row.MaxValOutsideBldg       = r.GetNullableInt32(maxValOutsideBldg);
                    row.SecurityType            = r.GetDefaultableString(securityType);
                    
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
