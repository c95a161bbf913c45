/*
 * Loads the XSETSubLocation records for one XSET header into an XSetTable of SubLocationRow. Each
 * of the seven selected columns is mapped onto the row through an ordinal resolved beforehand.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class SubLocationLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The XSETHeaderID filter is the only restriction, so every matching sub-location is
            // returned.
            const string sqlSelect = @"SELECT XSetID, ParentXSETID, LinkInd, SubLocNo, Description, FixedId, InterestCd
                FROM XSETSubLocation
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            // Assigning the int here boxes it into the parameter's Value. The SqlDbType.Int set
            // just above fixes the SQL type that is sent.
            sqlParameter.Value = xsetHeaderID;

            XSetTable<SubLocationRow> table = new XSetTable<SubLocationRow>();
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxSubLocNo = dataReader.GetOrdinal("SubLocNo");
                int idxDescription = dataReader.GetOrdinal("Description");
                int idxFixedId = dataReader.GetOrdinal("FixedId");
                int idxInterestCd = dataReader.GetOrdinal("InterestCd");

                while (dataReader.Read())
                {
                    SubLocationRow row = new SubLocationRow();

                    // XSetID must be non-null because it goes through plain GetInt32. ParentXSETID
                    // and LinkInd use the nullable Int32 reader.
                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.ParentXSETID = dataReader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    // SubLocNo is taken as a decimal, not an integer, so a fractional number
                    // survives the read.
                    row.SubLocNo = dataReader.GetNullableDecimal(idxSubLocNo);
                    row.Description = dataReader.GetDefaultableString(idxDescription);
                    row.FixedId = dataReader.GetDefaultableString(idxFixedId);
                    row.InterestCd = dataReader.GetDefaultableString(idxInterestCd);

                    table.Add(row);
                }
            }

            // Zero matching rows give an empty table.
            return table;
        }
    }
}
