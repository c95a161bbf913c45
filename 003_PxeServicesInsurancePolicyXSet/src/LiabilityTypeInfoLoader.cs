/*
 * Loads the XSETLiabilityTypeInfo rows of one XSet header into an XSetTable<LiabilityTypeInfoRow>.
 * Load runs one parameterised SELECT of eight columns and resolves their ordinals once. For each
 * reader row it builds a row whose ids are nullable ints and whose remaining fields are all
 * strings. Rows come back in server order, and a header with no rows gives an empty table.
 */
using System;
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class LiabilityTypeInfoLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<LiabilityTypeInfoRow> xsetTable = new XSetTable<LiabilityTypeInfoRow>();

            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, Type, InsInterestCd, LiabType, WhereSeenDesc, OtherLiabDesc
                FROM XSETLiabilityTypeInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int refXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int typeOrdinal = reader.GetOrdinal("Type");
                int insInterestCdOrdinal = reader.GetOrdinal("InsInterestCd");
                int liabTypeOrdinal = reader.GetOrdinal("LiabType");
                int whereSeenDescOrdinal = reader.GetOrdinal("WhereSeenDesc");
                int otherLiabDescOrdinal = reader.GetOrdinal("OtherLiabDesc");

                while (reader.Read())
                {
                    LiabilityTypeInfoRow row = new LiabilityTypeInfoRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(refXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    // Type and LiabType are read into separate properties; Load does not relate
                    // one to the other or check them against each other.
                    row.Type = reader.GetDefaultableString(typeOrdinal);
                    row.InsInterestCd = reader.GetDefaultableString(insInterestCdOrdinal);
                    row.LiabType = reader.GetDefaultableString(liabTypeOrdinal);
                    row.WhereSeenDesc = reader.GetDefaultableString(whereSeenDescOrdinal);
                    // OtherLiabDesc is copied as read whatever LiabType holds, since no
                    // cross-field rule is applied here.
                    row.OtherLiabDesc = reader.GetDefaultableString(otherLiabDescOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
