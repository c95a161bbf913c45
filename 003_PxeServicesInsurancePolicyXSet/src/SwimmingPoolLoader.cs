/*
 * Builds an XSetTable of SwimmingPoolRow from the XSETSwimmingPool records of one XSET header. The
 * query is parameterized on the header ID and run through CDatabase, and the reader's column
 * positions are captured once. Each record is mapped into a new row and added to the table, which
 * is returned once the reader has been disposed.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class SwimmingPoolLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // After LinkInd, every column except FenceHeight is an indicator or code read as a
            // string. FenceHeight is the single numeric field.
            const string sqlSelect = @"SELECT XSetID, ParentXSETID, LinkInd, SwimmingPoolInd, AboveGroundInd, ApprovedFenceInd, DivingBoardInd, FenceConstCd, FenceHeight, LifeGuardInd, LimitedAccessInd, SlideInd, SwimInstructionInd, SwimmingPoolCd
                FROM XSETSwimmingPool
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            sqlParameter.Value = xsetHeaderID;

            XSetTable<SwimmingPoolRow> table = new XSetTable<SwimmingPoolRow>();
            // The reader is scoped to this using block. It is released before the method returns,
            // and also if mapping a row throws.
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxSwimmingPoolInd = dataReader.GetOrdinal("SwimmingPoolInd");
                int idxAboveGroundInd = dataReader.GetOrdinal("AboveGroundInd");
                int idxApprovedFenceInd = dataReader.GetOrdinal("ApprovedFenceInd");
                int idxDivingBoardInd = dataReader.GetOrdinal("DivingBoardInd");
                int idxFenceConstCd = dataReader.GetOrdinal("FenceConstCd");
                int idxFenceHeight = dataReader.GetOrdinal("FenceHeight");
                int idxLifeGuardInd = dataReader.GetOrdinal("LifeGuardInd");
                int idxLimitedAccessInd = dataReader.GetOrdinal("LimitedAccessInd");
                int idxSlideInd = dataReader.GetOrdinal("SlideInd");
                int idxSwimInstructionInd = dataReader.GetOrdinal("SwimInstructionInd");
                int idxSwimmingPoolCd = dataReader.GetOrdinal("SwimmingPoolCd");

                // The loop reads until Read returns false. With no pool records for the header,
                // the table comes back empty.
                while (dataReader.Read())
                {
                    SwimmingPoolRow row = new SwimmingPoolRow();

                    // XSetID is required in every row, because GetInt32 is called on it directly.
                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.ParentXSETID = dataReader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    // The Ind columns stay strings here. Nothing converts them to booleans, so
                    // callers compare the stored text.
                    row.SwimmingPoolInd = dataReader.GetDefaultableString(idxSwimmingPoolInd);
                    row.AboveGroundInd = dataReader.GetDefaultableString(idxAboveGroundInd);
                    row.ApprovedFenceInd = dataReader.GetDefaultableString(idxApprovedFenceInd);
                    row.DivingBoardInd = dataReader.GetDefaultableString(idxDivingBoardInd);
                    row.FenceConstCd = dataReader.GetDefaultableString(idxFenceConstCd);
                    // FenceHeight is taken as a nullable decimal, so fractional heights are kept.
                    row.FenceHeight = dataReader.GetNullableDecimal(idxFenceHeight);
                    row.LifeGuardInd = dataReader.GetDefaultableString(idxLifeGuardInd);
                    row.LimitedAccessInd = dataReader.GetDefaultableString(idxLimitedAccessInd);
                    row.SlideInd = dataReader.GetDefaultableString(idxSlideInd);
                    row.SwimInstructionInd = dataReader.GetDefaultableString(idxSwimInstructionInd);
                    row.SwimmingPoolCd = dataReader.GetDefaultableString(idxSwimmingPoolCd);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
