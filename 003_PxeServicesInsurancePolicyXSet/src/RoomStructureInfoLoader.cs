/*
 * Loads the XSETRoomStructureInfo records belonging to one XSET header and returns them as an
 * XSetTable of RoomStructureInfoRow. Load issues a SELECT filtered by the header id parameter and
 * resolves all fourteen column ordinals before reading. It then fills one new row per record and
 * appends it to the table. An empty result produces an empty table. The reader is released by the
 * using block on both normal exit and exceptions.
 */
using System;

using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class RoomStructureInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<RoomStructureInfoRow> xsetRoomStructureInfo
                = new XSetTable<RoomStructureInfoRow>();
            // Rows come back in server order because the query has no ORDER BY. Each name in this
            // list must also appear in a GetOrdinal call and an assignment below.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, Type, NumRoomsStructures, ConstQualityCd, TypeCd, SurfaceCd, SurfaceArea, LenHandRail, RoomPct, BaseCostAmt, Description, RoomStructureInd
                FROM XSETRoomStructureInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIDParameter = command.Parameters.Add(
                "@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParameter.Value = xsetHeaderID;

            using (System.Data.IDataReader dataReader = database.ExecuteReader(command))
            {
                // Resolving ordinals once keeps the per-row work to indexed reads. A misspelt or
                // dropped column fails here, before any row is read.
                int ordinalXSETID = dataReader.GetOrdinal("XSetID");
                int ordinalParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int ordinalLinkInd = dataReader.GetOrdinal("LinkInd");
                int ordinalType = dataReader.GetOrdinal("Type");
                int ordinalNumRoomsStructures = dataReader.GetOrdinal("NumRoomsStructures");
                int ordinalConstQualityCd = dataReader.GetOrdinal("ConstQualityCd");
                int ordinalTypeCd = dataReader.GetOrdinal("TypeCd");
                int ordinalSurfaceCd = dataReader.GetOrdinal("SurfaceCd");
                int ordinalSurfaceArea = dataReader.GetOrdinal("SurfaceArea");
                int ordinalLenHandRail = dataReader.GetOrdinal("LenHandRail");
                int ordinalRoomPct = dataReader.GetOrdinal("RoomPct");
                int ordinalBaseCostAmt = dataReader.GetOrdinal("BaseCostAmt");
                int ordinalDescription = dataReader.GetOrdinal("Description");
                int ordinalRoomStructureInd = dataReader.GetOrdinal("RoomStructureInd");

                while (dataReader.Read())
                {
                    RoomStructureInfoRow xsetRoomStructureInfoRow = new RoomStructureInfoRow();
                    // XSetID is the only column read with the plain GetInt32, so it is the only
                    // one that cannot be NULL without failing the load.
                    xsetRoomStructureInfoRow.XSetID = dataReader.GetInt32(ordinalXSETID);
                    xsetRoomStructureInfoRow.ParentXSETID = dataReader.GetNullableInt32(ordinalParentXSETID);
                    xsetRoomStructureInfoRow.LinkInd = dataReader.GetNullableInt32(ordinalLinkInd);
                    xsetRoomStructureInfoRow.Type = dataReader.GetDefaultableString(ordinalType);
                    xsetRoomStructureInfoRow.NumRoomsStructures = dataReader.GetNullableInt32(ordinalNumRoomsStructures);
                    xsetRoomStructureInfoRow.ConstQualityCd = dataReader.GetDefaultableString(ordinalConstQualityCd);
                    xsetRoomStructureInfoRow.TypeCd = dataReader.GetDefaultableString(ordinalTypeCd);
                    xsetRoomStructureInfoRow.SurfaceCd = dataReader.GetDefaultableString(ordinalSurfaceCd);
                    // SurfaceArea, RoomPct and BaseCostAmt are read as nullable decimals, while
                    // the counts and LenHandRail are read as nullable Int32.
                    xsetRoomStructureInfoRow.SurfaceArea = dataReader.GetNullableDecimal(ordinalSurfaceArea);
                    xsetRoomStructureInfoRow.LenHandRail = dataReader.GetNullableInt32(ordinalLenHandRail);
                    xsetRoomStructureInfoRow.RoomPct = dataReader.GetNullableDecimal(ordinalRoomPct);
                    xsetRoomStructureInfoRow.BaseCostAmt = dataReader.GetNullableDecimal(ordinalBaseCostAmt);
                    xsetRoomStructureInfoRow.Description = dataReader.GetDefaultableString(ordinalDescription);
                    xsetRoomStructureInfoRow.RoomStructureInd = dataReader.GetDefaultableString(ordinalRoomStructureInd);

                    // A row joins the table only after all fourteen fields are assigned, so no
                    // partly filled row is ever added.
                    xsetRoomStructureInfo.Add(xsetRoomStructureInfoRow);
                }
            }

            return xsetRoomStructureInfo;
        }
    }
}
