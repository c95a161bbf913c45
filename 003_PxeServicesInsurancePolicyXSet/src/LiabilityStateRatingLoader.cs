/*
 * Loads the XSETLiabilityStateRating rows of one XSet header into an
 * XSetTable<LiabilityStateRatingRow>, one object per reader row. Each row holds its XSetID, a
 * nullable reference id, a nullable link id and four code strings for the state and plan fields.
 * Load copies these values as read and does not validate or deduplicate states.
 */
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class LiabilityStateRatingLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<LiabilityStateRatingRow> xsetTable = new XSetTable<LiabilityStateRatingRow>();

            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, StateCd, ParticipatingPlanDescCd, RetroRtgPlanCd, RetroRtgPlanYrs
                FROM XSETLiabilityStateRating
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            // The reader is disposed when the block ends, whether the loop finishes or a read
            // throws.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int refXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int stateCdOrdinal = reader.GetOrdinal("StateCd");
                int participatingPlanDescCdOrdinal = reader.GetOrdinal("ParticipatingPlanDescCd");
                int retroRtgPlanCdOrdinal = reader.GetOrdinal("RetroRtgPlanCd");
                int retroRtgPlanYrsOrdinal = reader.GetOrdinal("RetroRtgPlanYrs");

                while (reader.Read())
                {
                    LiabilityStateRatingRow row = new LiabilityStateRatingRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(refXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.StateCd = reader.GetDefaultableString(stateCdOrdinal);
                    row.ParticipatingPlanDescCd = reader.GetDefaultableString(participatingPlanDescCdOrdinal);
                    row.RetroRtgPlanCd = reader.GetDefaultableString(retroRtgPlanCdOrdinal);
                    // RetroRtgPlanYrs goes through the string helper, not an int getter, so a
                    // caller that needs a number has to parse it and handle text that does not
                    // parse.
                    row.RetroRtgPlanYrs = reader.GetDefaultableString(retroRtgPlanYrsOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
