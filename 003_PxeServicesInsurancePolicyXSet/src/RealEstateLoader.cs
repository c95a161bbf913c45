/*
 * Loads the XSETRealEstate records of one XSET header into an XSetTable of RealEstateRow objects.
 * Load binds the header ID, runs a single SELECT through the given CDatabase and resolves thirteen
 * column ordinals before the first read. It then copies each record into a new row appended to the
 * table. Numeric columns go through the nullable int or decimal helpers, and code columns through
 * the defaultable string helper.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class RealEstateLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<RealEstateRow> table = new XSetTable<RealEstateRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, PKGRefXSETID, InterestCd, LandArea, NumDivingBoards, NumSwimmingPools, NumApartments, OccupancyCd, RealEstateTcd, YrBuilt, NumStories
                FROM XSETRealEstate
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                // Changing the SELECT list means updating this ordinal block and the loop's
                // assignments together, since each value is read by the index found here.
                int indXSetID = reader.GetOrdinal("XSetID");
                int indParentXSETID = reader.GetOrdinal("ParentXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indPKGRefXSETID = reader.GetOrdinal("PKGRefXSETID");
                int indInterestCd = reader.GetOrdinal("InterestCd");
                int indLandArea = reader.GetOrdinal("LandArea");
                int indNumDivingBoards = reader.GetOrdinal("NumDivingBoards");
                int indNumSwimmingPools = reader.GetOrdinal("NumSwimmingPools");
                int indNumApartments = reader.GetOrdinal("NumApartments");
                int indOccupancyCd = reader.GetOrdinal("OccupancyCd");
                int indRealEstateTcd = reader.GetOrdinal("RealEstateTcd");
                int indYrBuilt = reader.GetOrdinal("YrBuilt");
                int indNumStories = reader.GetOrdinal("NumStories");

                while (reader.Read())
                {
                    RealEstateRow row = new RealEstateRow();
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(indParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    row.PKGRefXSETID = reader.GetNullableInt32(indPKGRefXSETID);
                    row.InterestCd = reader.GetDefaultableString(indInterestCd);
                    // LandArea, the three counts and YrBuilt are all read as nullable 32-bit
                    // integers.
                    row.LandArea = reader.GetNullableInt32(indLandArea);
                    row.NumDivingBoards = reader.GetNullableInt32(indNumDivingBoards);
                    row.NumSwimmingPools = reader.GetNullableInt32(indNumSwimmingPools);
                    row.NumApartments = reader.GetNullableInt32(indNumApartments);
                    row.OccupancyCd = reader.GetDefaultableString(indOccupancyCd);
                    row.RealEstateTcd = reader.GetDefaultableString(indRealEstateTcd);
                    row.YrBuilt = reader.GetNullableInt32(indYrBuilt);
                    // NumStories is the one decimal column here, so it can hold a fractional value
                    // that the integer counts cannot.
                    row.NumStories = reader.GetNullableDecimal(indNumStories);

                    // If any read above throws, the exception leaves Load and no table is
                    // returned.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
