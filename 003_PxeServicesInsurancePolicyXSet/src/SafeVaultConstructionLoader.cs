/*
 * Reads the XSETSafeVaultConstruction records for one XSET header into an XSetTable of
 * SafeVaultConstructionRow. The query binds the header id as an Int parameter, and the six
 * ordinals are resolved once. Each record then becomes a new row appended in reader order. No
 * matching records produces an empty table.
 */
using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class SafeVaultConstructionLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<SafeVaultConstructionRow> xsetSafeVaultConstruction
                = new XSetTable<SafeVaultConstructionRow>();
            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, ComponentTcd, ConstCd, Thickness
                FROM XSETSafeVaultConstruction
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIDParameter = command.Parameters.Add(
                "@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParameter.Value = xsetHeaderID;

            using (System.Data.IDataReader dataReader = database.ExecuteReader(command))
            {
                // GetOrdinal throws here if any of these names is missing from the SELECT list
                // above.
                int ordinalXSETID = dataReader.GetOrdinal("XSetID");
                int ordinalParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int ordinalLinkInd = dataReader.GetOrdinal("LinkInd");
                int ordinalComponentTcd = dataReader.GetOrdinal("ComponentTcd");
                int ordinalConstCd = dataReader.GetOrdinal("ConstCd");
                int ordinalThickness = dataReader.GetOrdinal("Thickness");

                while (dataReader.Read())
                {
                    SafeVaultConstructionRow xsetSafeVaultConstructionRow = new SafeVaultConstructionRow();
                    // XSetID must be non-NULL because it is read with GetInt32. ParentXSETID,
                    // LinkInd and Thickness use the nullable Int32 helper.
                    xsetSafeVaultConstructionRow.XSetID = dataReader.GetInt32(ordinalXSETID);
                    xsetSafeVaultConstructionRow.ParentXSETID = dataReader.GetNullableInt32(ordinalParentXSETID);
                    xsetSafeVaultConstructionRow.LinkInd = dataReader.GetNullableInt32(ordinalLinkInd);
                    xsetSafeVaultConstructionRow.ComponentTcd = dataReader.GetDefaultableString(ordinalComponentTcd);
                    xsetSafeVaultConstructionRow.ConstCd = dataReader.GetDefaultableString(ordinalConstCd);
                    xsetSafeVaultConstructionRow.Thickness = dataReader.GetNullableInt32(ordinalThickness);

                    // A row is added only once all six fields are assigned.
                    xsetSafeVaultConstruction.Add(xsetSafeVaultConstructionRow);
                }
            }

            return xsetSafeVaultConstruction;
        }
    }
}
