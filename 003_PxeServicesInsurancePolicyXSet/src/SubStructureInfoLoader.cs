/*
 * Reads the XSETSubStructureInfo rows for one XSET header into an XSetTable of
 * SubStructureInfoRow. Load sends a header-filtered SELECT to CDatabase and resolves the thirteen
 * column ordinals once. It then copies each record's values into a new row and appends it, so the
 * returned table holds one row per record.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class SubStructureInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // Each name in this list is looked up again by GetOrdinal below. Renaming a column
            // here without changing the matching GetOrdinal string makes the load throw.
            const string sqlSelect = @"SELECT XSetID, ParentXSETID, LinkInd, FoundationCd, GroundFlrPct, SubstructureTcd, SurfaceArea, DaylightInd, ConstQualityCd, FinishedBasementPct, BaseCostAmt, SubstructureInd, BasementCTcd
                FROM XSETSubStructureInfo
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            sqlParameter.Value = xsetHeaderID;

            XSetTable<SubStructureInfoRow> table = new XSetTable<SubStructureInfoRow>();
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                // GetOrdinal fails fast: a missing column raises an exception before any row is
                // built.
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxFoundationCd = dataReader.GetOrdinal("FoundationCd");
                int idxGroundFlrPct = dataReader.GetOrdinal("GroundFlrPct");
                int idxSubstructureTcd = dataReader.GetOrdinal("SubstructureTcd");
                int idxSurfaceArea = dataReader.GetOrdinal("SurfaceArea");
                int idxDaylightInd = dataReader.GetOrdinal("DaylightInd");
                int idxConstQualityCd = dataReader.GetOrdinal("ConstQualityCd");
                int idxFinishedBasementPct = dataReader.GetOrdinal("FinishedBasementPct");
                int idxBaseCostAmt = dataReader.GetOrdinal("BaseCostAmt");
                int idxSubstructureInd = dataReader.GetOrdinal("SubstructureInd");
                int idxBasementCTcd = dataReader.GetOrdinal("BasementCTcd");

                while (dataReader.Read())
                {
                    SubStructureInfoRow row = new SubStructureInfoRow();

                    // The key column is read strictly with GetInt32. Every column after it goes
                    // through the nullable or defaultable readers.
                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.ParentXSETID = dataReader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    row.FoundationCd = dataReader.GetDefaultableString(idxFoundationCd);
                    // GroundFlrPct, SurfaceArea, FinishedBasementPct and BaseCostAmt are copied as
                    // decimals with no range checks, so a percentage above 100 is kept as read.
                    row.GroundFlrPct = dataReader.GetNullableDecimal(idxGroundFlrPct);
                    row.SubstructureTcd = dataReader.GetDefaultableString(idxSubstructureTcd);
                    row.SurfaceArea = dataReader.GetNullableDecimal(idxSurfaceArea);
                    row.DaylightInd = dataReader.GetDefaultableString(idxDaylightInd);
                    row.ConstQualityCd = dataReader.GetDefaultableString(idxConstQualityCd);
                    row.FinishedBasementPct = dataReader.GetNullableDecimal(idxFinishedBasementPct);
                    row.BaseCostAmt = dataReader.GetNullableDecimal(idxBaseCostAmt);
                    row.SubstructureInd = dataReader.GetDefaultableString(idxSubstructureInd);
                    row.BasementCTcd = dataReader.GetDefaultableString(idxBasementCTcd);

                    // Rows keep the server's order; nothing here sorts them or removes duplicates.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
