/*
 * Reads the XSETRoofingMaterial records for one XSET header into an XSetTable of
 * RoofingMaterialRow. It follows the usual loader sequence: parameterised query, ordinal lookup
 * once, then one new row per record appended in reader order. No matching records gives an empty
 * table.
 */
using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class RoofingMaterialLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<RoofingMaterialRow> xsetRoofingMaterial
                = new XSetTable<RoofingMaterialRow>();
            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, RoofMaterialCd, RoofMaterialPct
                FROM XSETRoofingMaterial
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIDParameter = command.Parameters.Add(
                "@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParameter.Value = xsetHeaderID;

            using (System.Data.IDataReader dataReader = database.ExecuteReader(command))
            {
                int ordinalXSETID = dataReader.GetOrdinal("XSetID");
                int ordinalParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int ordinalLinkInd = dataReader.GetOrdinal("LinkInd");
                int ordinalRoofMaterialCd = dataReader.GetOrdinal("RoofMaterialCd");
                // A column removed from the SELECT text makes GetOrdinal throw here, before any
                // row is read.
                int ordinalRoofMaterialPct = dataReader.GetOrdinal("RoofMaterialPct");

                while (dataReader.Read())
                {
                    RoofingMaterialRow xsetRoofingMaterialRow = new RoofingMaterialRow();
                    xsetRoofingMaterialRow.XSetID = dataReader.GetInt32(ordinalXSETID);
                    // ParentXSETID goes through GetNullableInt32 here, unlike the explicit
                    // IsDBNull check in the residence loader.
                    xsetRoofingMaterialRow.ParentXSETID = dataReader.GetNullableInt32(ordinalParentXSETID);
                    xsetRoofingMaterialRow.LinkInd = dataReader.GetNullableInt32(ordinalLinkInd);
                    xsetRoofingMaterialRow.RoofMaterialCd = dataReader.GetDefaultableString(ordinalRoofMaterialCd);
                    xsetRoofingMaterialRow.RoofMaterialPct = dataReader.GetNullableDecimal(ordinalRoofMaterialPct);

                    // Each row is appended only after all five fields are set.
                    xsetRoofingMaterial.Add(xsetRoofingMaterialRow);
                }
            }

            return xsetRoofingMaterial;
        }
    }
}
