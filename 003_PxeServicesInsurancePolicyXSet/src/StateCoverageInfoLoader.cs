/*
 * Loads the XSETStateCoverageInfo records for a single XSET header into an XSetTable of
 * StateCoverageInfoRow objects. The SQL is filtered by the header ID parameter, executed through
 * CDatabase and read row by row. Column ordinals are fetched once; then each record is mapped
 * field by field and added to the table, which is returned after the reader is disposed.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class StateCoverageInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // These rows point upward through ParentXSETID, not the RefXSETID used by some sibling
            // loaders. The order of this list does not matter, because values are read by ordinals
            // that are looked up by name.
            const string sqlSelect = @"SELECT XSetID, ParentXSETID, LinkInd, CondCd, ECDivision, SeaCoastBeachRtInd, HabitationalRtInd, NearICWInd, MineSubsidenceConstType, DoctorsOfficeInd, SinkHoleCovInd, KeyRt, KeyRtPct, LossCostMultiplier
                FROM XSETStateCoverageInfo
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            sqlParameter.Value = xsetHeaderID;

            XSetTable<StateCoverageInfoRow> table = new XSetTable<StateCoverageInfoRow>();
            // The using block disposes the reader even when a read or conversion throws partway
            // through. In that case the exception propagates and the partly filled table is
            // discarded.
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxCondCd = dataReader.GetOrdinal("CondCd");
                int idxECDivision = dataReader.GetOrdinal("ECDivision");
                int idxSeaCoastBeachRtInd = dataReader.GetOrdinal("SeaCoastBeachRtInd");
                int idxHabitationalRtInd = dataReader.GetOrdinal("HabitationalRtInd");
                int idxNearICWInd = dataReader.GetOrdinal("NearICWInd");
                int idxMineSubsidenceConstType = dataReader.GetOrdinal("MineSubsidenceConstType");
                int idxDoctorsOfficeInd = dataReader.GetOrdinal("DoctorsOfficeInd");
                int idxSinkHoleCovInd = dataReader.GetOrdinal("SinkHoleCovInd");
                int idxKeyRt = dataReader.GetOrdinal("KeyRt");
                int idxKeyRtPct = dataReader.GetOrdinal("KeyRtPct");
                int idxLossCostMultiplier = dataReader.GetOrdinal("LossCostMultiplier");

                // Each Read moves to the next record. An empty result skips the loop and returns
                // an empty table.
                while (dataReader.Read())
                {
                    StateCoverageInfoRow row = new StateCoverageInfoRow();

                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.ParentXSETID = dataReader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    row.CondCd = dataReader.GetDefaultableString(idxCondCd);
                    row.ECDivision = dataReader.GetDefaultableString(idxECDivision);
                    row.SeaCoastBeachRtInd = dataReader.GetDefaultableString(idxSeaCoastBeachRtInd);
                    row.HabitationalRtInd = dataReader.GetDefaultableString(idxHabitationalRtInd);
                    row.NearICWInd = dataReader.GetDefaultableString(idxNearICWInd);
                    row.MineSubsidenceConstType = dataReader.GetDefaultableString(idxMineSubsidenceConstType);
                    row.DoctorsOfficeInd = dataReader.GetDefaultableString(idxDoctorsOfficeInd);
                    row.SinkHoleCovInd = dataReader.GetDefaultableString(idxSinkHoleCovInd);
                    // KeyRt and KeyRtPct are the only decimals in this table. Every Ind and Cd
                    // column is taken as a string through GetDefaultableString.
                    row.KeyRt = dataReader.GetNullableDecimal(idxKeyRt);
                    row.KeyRtPct = dataReader.GetNullableDecimal(idxKeyRtPct);
                    // LossCostMultiplier is read as a string, not a number, so any arithmetic on
                    // it needs an explicit parse first.
                    row.LossCostMultiplier = dataReader.GetDefaultableString(idxLossCostMultiplier);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
