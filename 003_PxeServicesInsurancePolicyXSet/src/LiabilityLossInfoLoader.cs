/*
 * Loads the XSETLiabilityLossInfo rows of one XSet header into an XSetTable<LiabilityLossInfoRow>.
 * Load runs one parameterised SELECT, resolves the nine ordinals before the loop, and copies each
 * reader row into a new row object. Ids are read as nullable ints, codes and free-text
 * descriptions as strings, and the estimate as a nullable decimal.
 */
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class LiabilityLossInfoLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<LiabilityLossInfoRow> xsetTable = new XSetTable<LiabilityLossInfoRow>();

            // The header id is bound as an Int parameter, and this column list must match the
            // GetOrdinal names below one for one.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, TypeCd, InsInterestCd, Description, WhereSeenDesc, WhenSeenDesc, EstmAmt
                FROM XSETLiabilityLossInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int refXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int typeCdOrdinal = reader.GetOrdinal("TypeCd");
                int insInterestCdOrdinal = reader.GetOrdinal("InsInterestCd");
                int descriptionOrdinal = reader.GetOrdinal("Description");
                int whereSeenDescOrdinal = reader.GetOrdinal("WhereSeenDesc");
                int whenSeenDescOrdinal = reader.GetOrdinal("WhenSeenDesc");
                int estmAmtOrdinal = reader.GetOrdinal("EstmAmt");

                while (reader.Read())
                {
                    LiabilityLossInfoRow row = new LiabilityLossInfoRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(refXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.TypeCd = reader.GetDefaultableString(typeCdOrdinal);
                    row.InsInterestCd = reader.GetDefaultableString(insInterestCdOrdinal);
                    // WhenSeenDesc is a text description read as a string, so no date parsing
                    // happens here.
                    row.Description = reader.GetDefaultableString(descriptionOrdinal);
                    row.WhereSeenDesc = reader.GetDefaultableString(whereSeenDescOrdinal);
                    row.WhenSeenDesc = reader.GetDefaultableString(whenSeenDescOrdinal);
                    // EstmAmt is read as a nullable decimal, so an amount such as 1250.50 keeps
                    // its cents without binary rounding.
                    row.EstmAmt = reader.GetNullableDecimal(estmAmtOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
