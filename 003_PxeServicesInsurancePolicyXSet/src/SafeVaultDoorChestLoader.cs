/*
 * Loads the XSETSafeVaultDoorChest records for one XSET header and returns them as an XSetTable of
 * SafeVaultDoorChestRow. Load runs a SELECT filtered by a typed header id parameter and resolves
 * the thirteen ordinals before reading. It then copies each record into a new row and appends it.
 * Most columns are codes or indicators read as strings; the ids and DoorThickness are numeric. An
 * empty result yields an empty table.
 */
using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class SafeVaultDoorChestLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<SafeVaultDoorChestRow> xsetSafeVaultDoorChest
                = new XSetTable<SafeVaultDoorChestRow>();
            // The query has no ORDER BY, so rows keep the server's order. Every name here must
            // also appear in a GetOrdinal call and an assignment.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, CombinationLockInd, DoorChestTcd, DoorRtgCd, DoorTcd, RelockingDevInd, TimeLockInd, InnerCLInd, OuterCLInd, ChestCLInd, DoorThickness
                FROM XSETSafeVaultDoorChest
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIDParameter = command.Parameters.Add(
                "@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParameter.Value = xsetHeaderID;

            using (System.Data.IDataReader dataReader = database.ExecuteReader(command))
            {
                // Resolving ordinals once means a missing column throws here, before any row is
                // read.
                int ordinalXSETID = dataReader.GetOrdinal("XSetID");
                int ordinalParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int ordinalLinkInd = dataReader.GetOrdinal("LinkInd");
                int ordinalCombinationLockInd = dataReader.GetOrdinal("CombinationLockInd");
                int ordinalDoorChestTcd = dataReader.GetOrdinal("DoorChestTcd");
                int ordinalDoorRtgCd = dataReader.GetOrdinal("DoorRtgCd");
                int ordinalDoorTcd = dataReader.GetOrdinal("DoorTcd");
                int ordinalRelockingDevInd = dataReader.GetOrdinal("RelockingDevInd");
                int ordinalTimeLockInd = dataReader.GetOrdinal("TimeLockInd");
                int ordinalInnerCLInd = dataReader.GetOrdinal("InnerCLInd");
                int ordinalOuterCLInd = dataReader.GetOrdinal("OuterCLInd");
                int ordinalChestCLInd = dataReader.GetOrdinal("ChestCLInd");
                int ordinalDoorThickness = dataReader.GetOrdinal("DoorThickness");

                while (dataReader.Read())
                {
                    SafeVaultDoorChestRow xsetSafeVaultDoorChestRow = new SafeVaultDoorChestRow();
                    // Only XSetID goes through GetInt32, so a NULL value there aborts the load.
                    // ParentXSETID and LinkInd use the nullable Int32 helper.
                    xsetSafeVaultDoorChestRow.XSetID = dataReader.GetInt32(ordinalXSETID);
                    xsetSafeVaultDoorChestRow.ParentXSETID = dataReader.GetNullableInt32(ordinalParentXSETID);
                    xsetSafeVaultDoorChestRow.LinkInd = dataReader.GetNullableInt32(ordinalLinkInd);
                    // The lock, door and chest indicator and code columns all go through
                    // GetDefaultableString.
                    xsetSafeVaultDoorChestRow.CombinationLockInd = dataReader.GetDefaultableString(ordinalCombinationLockInd);
                    xsetSafeVaultDoorChestRow.DoorChestTcd = dataReader.GetDefaultableString(ordinalDoorChestTcd);
                    xsetSafeVaultDoorChestRow.DoorRtgCd = dataReader.GetDefaultableString(ordinalDoorRtgCd);
                    xsetSafeVaultDoorChestRow.DoorTcd = dataReader.GetDefaultableString(ordinalDoorTcd);
                    xsetSafeVaultDoorChestRow.RelockingDevInd = dataReader.GetDefaultableString(ordinalRelockingDevInd);
                    xsetSafeVaultDoorChestRow.TimeLockInd = dataReader.GetDefaultableString(ordinalTimeLockInd);
                    xsetSafeVaultDoorChestRow.InnerCLInd = dataReader.GetDefaultableString(ordinalInnerCLInd);
                    xsetSafeVaultDoorChestRow.OuterCLInd = dataReader.GetDefaultableString(ordinalOuterCLInd);
                    xsetSafeVaultDoorChestRow.ChestCLInd = dataReader.GetDefaultableString(ordinalChestCLInd);
                    // DoorThickness is read with the Int16 helper rather than the Int32 one used
                    // for the ids.
                    xsetSafeVaultDoorChestRow.DoorThickness = dataReader.GetNullableInt16(ordinalDoorThickness);

                    // Each row is appended only after all thirteen fields are set.
                    xsetSafeVaultDoorChest.Add(xsetSafeVaultDoorChestRow);
                }
            }

            return xsetSafeVaultDoorChest;
        }
    }
}
