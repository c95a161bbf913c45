/*
 * Loads the XSETSafeVaultCharacteristics records for one XSET header and returns them as an
 * XSetTable of SafeVaultCharacteristicsRow. Load builds a SELECT over nineteen columns, filtered
 * by the header id parameter, and runs it through the supplied CDatabase. All nineteen ordinals
 * are resolved before the loop. Each record is then copied into a new row and appended in reader
 * order. A header with no such records yields an empty table. The using block disposes the reader
 * even if a read fails midway.
 */
using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class SafeVaultCharacteristicsLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<SafeVaultCharacteristicsRow> xsetSafeVaultCharacteristics
                = new XSetTable<SafeVaultCharacteristicsRow>();
            // The query has no ORDER BY, so rows arrive in server order even though a Seq column
            // is present. Adding a field means editing this list, the ordinal lookups and the
            // assignments together.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, LabelCd, SafeVaultClsCd, TimeLockInd, RelockingDevInd, Length, Width, Height, NumOpenings, Description, InventoryInSafePct, Seq, Manufacturer, WallThickness, ReceptablesDesc, ContentsDesc, DoorConstruction
                FROM XSETSafeVaultCharacteristics
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header id is passed as a typed Int parameter and is not spliced into the SQL.
            SqlParameter xsetHeaderIDParameter = command.Parameters.Add(
                "@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParameter.Value = xsetHeaderID;

            using (System.Data.IDataReader dataReader = database.ExecuteReader(command))
            {
                // Ordinals are looked up by name once, so each row is read by index. A name
                // missing from the SELECT list makes GetOrdinal throw before any row is read.
                int ordinalXSETID = dataReader.GetOrdinal("XSetID");
                int ordinalRefXSETID = dataReader.GetOrdinal("RefXSETID");
                int ordinalLinkInd = dataReader.GetOrdinal("LinkInd");
                int ordinalLabelCd = dataReader.GetOrdinal("LabelCd");
                int ordinalSafeVaultClsCd = dataReader.GetOrdinal("SafeVaultClsCd");
                int ordinalTimeLockInd = dataReader.GetOrdinal("TimeLockInd");
                int ordinalRelockingDevInd = dataReader.GetOrdinal("RelockingDevInd");
                int ordinalLength = dataReader.GetOrdinal("Length");
                int ordinalWidth = dataReader.GetOrdinal("Width");
                int ordinalHeight = dataReader.GetOrdinal("Height");
                int ordinalNumOpenings = dataReader.GetOrdinal("NumOpenings");
                int ordinalDescription = dataReader.GetOrdinal("Description");
                int ordinalInventoryInSafePct = dataReader.GetOrdinal("InventoryInSafePct");
                int ordinalSeq = dataReader.GetOrdinal("Seq");
                int ordinalManufacturer = dataReader.GetOrdinal("Manufacturer");
                int ordinalWallThickness = dataReader.GetOrdinal("WallThickness");
                int ordinalReceptablesDesc = dataReader.GetOrdinal("ReceptablesDesc");
                int ordinalContentsDesc = dataReader.GetOrdinal("ContentsDesc");
                int ordinalDoorConstruction = dataReader.GetOrdinal("DoorConstruction");

                while (dataReader.Read())
                {
                    SafeVaultCharacteristicsRow xsetSafeVaultCharacteristicsRow = new SafeVaultCharacteristicsRow();
                    // XSetID is read with GetInt32, so a NULL value there fails the whole load.
                    // RefXSETID and LinkInd go through the nullable Int32 helper.
                    xsetSafeVaultCharacteristicsRow.XSetID = dataReader.GetInt32(ordinalXSETID);
                    xsetSafeVaultCharacteristicsRow.RefXSETID = dataReader.GetNullableInt32(ordinalRefXSETID);
                    xsetSafeVaultCharacteristicsRow.LinkInd = dataReader.GetNullableInt32(ordinalLinkInd);
                    xsetSafeVaultCharacteristicsRow.LabelCd = dataReader.GetDefaultableString(ordinalLabelCd);
                    xsetSafeVaultCharacteristicsRow.SafeVaultClsCd = dataReader.GetDefaultableString(ordinalSafeVaultClsCd);
                    xsetSafeVaultCharacteristicsRow.TimeLockInd = dataReader.GetDefaultableString(ordinalTimeLockInd);
                    xsetSafeVaultCharacteristicsRow.RelockingDevInd = dataReader.GetDefaultableString(ordinalRelockingDevInd);
                    // The size columns use different getters: Length is read as a nullable
                    // decimal, while Width and Height are read as nullable Int32.
                    xsetSafeVaultCharacteristicsRow.Length = dataReader.GetNullableDecimal(ordinalLength);
                    xsetSafeVaultCharacteristicsRow.Width = dataReader.GetNullableInt32(ordinalWidth);
                    xsetSafeVaultCharacteristicsRow.Height = dataReader.GetNullableInt32(ordinalHeight);
                    xsetSafeVaultCharacteristicsRow.NumOpenings = dataReader.GetNullableInt32(ordinalNumOpenings);
                    xsetSafeVaultCharacteristicsRow.Description = dataReader.GetDefaultableString(ordinalDescription);
                    xsetSafeVaultCharacteristicsRow.InventoryInSafePct = dataReader.GetNullableDecimal(ordinalInventoryInSafePct);
                    // Seq and WallThickness are read through the Int16 helper, unlike NumOpenings,
                    // which uses the Int32 one.
                    xsetSafeVaultCharacteristicsRow.Seq = dataReader.GetNullableInt16(ordinalSeq);
                    xsetSafeVaultCharacteristicsRow.Manufacturer = dataReader.GetDefaultableString(ordinalManufacturer);
                    xsetSafeVaultCharacteristicsRow.WallThickness = dataReader.GetNullableInt16(ordinalWallThickness);
                    xsetSafeVaultCharacteristicsRow.ReceptablesDesc = dataReader.GetDefaultableString(ordinalReceptablesDesc);
                    xsetSafeVaultCharacteristicsRow.ContentsDesc = dataReader.GetDefaultableString(ordinalContentsDesc);
                    xsetSafeVaultCharacteristicsRow.DoorConstruction = dataReader.GetDefaultableString(ordinalDoorConstruction);

                    // Each row joins the table only after all nineteen fields are set, so an
                    // exception never leaves a partial row behind.
                    xsetSafeVaultCharacteristics.Add(xsetSafeVaultCharacteristicsRow);
                }
            }

            return xsetSafeVaultCharacteristics;
        }
    }
}
