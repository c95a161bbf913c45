/*
 * Reads the XSETCommlVehicleFiling rows for a given XSet header and returns them as an XSetTable
 * of CommlVehicleFilingRow, one row per record, in the order the reader returns them.
 */
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlVehicleFilingLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommlVehicleFilingRow> result = new XSetTable<CommlVehicleFilingRow>();
            // The query has no ORDER BY, and an XSet header with no filing records produces an
            // empty table rather than null.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, LinkInd, AuthorityTypeCargoCd, AuthorityTypeLiabCd, BaseStateCd, CargoDocketNo, DOTRtgAppliesInd, LiabDocketNo
                FROM XSETCommlVehicleFiling
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header ID is bound as a typed Int parameter, which keeps the SQL text the same
            // on every call.
            SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameterXSETHeaderID.Value = xsetHeaderID;
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalAuthorityTypeCargoCd = reader.GetOrdinal("AuthorityTypeCargoCd");
                int ordinalAuthorityTypeLiabCd = reader.GetOrdinal("AuthorityTypeLiabCd");
                int ordinalBaseStateCd = reader.GetOrdinal("BaseStateCd");
                int ordinalCargoDocketNo = reader.GetOrdinal("CargoDocketNo");
                int ordinalDOTRtgAppliesInd = reader.GetOrdinal("DOTRtgAppliesInd");
                int ordinalLiabDocketNo = reader.GetOrdinal("LiabDocketNo");
                while(reader.Read())
                {
                    CommlVehicleFilingRow row = new CommlVehicleFilingRow();
                    // XSetID is read with the plain GetInt32 and no null handling; every other
                    // column goes through a Nullable or Defaultable helper.
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    row.LinkInd = reader.GetNullableInt32(ordinalLinkInd);
                    row.AuthorityTypeCargoCd = reader.GetDefaultableString(ordinalAuthorityTypeCargoCd);
                    row.AuthorityTypeLiabCd = reader.GetDefaultableString(ordinalAuthorityTypeLiabCd);
                    row.BaseStateCd = reader.GetDefaultableString(ordinalBaseStateCd);
                    // CargoDocketNo and LiabDocketNo are read as nullable Int32 values, while the
                    // authority type codes and BaseStateCd are read as strings.
                    row.CargoDocketNo = reader.GetNullableInt32(ordinalCargoDocketNo);
                    row.DOTRtgAppliesInd = reader.GetDefaultableString(ordinalDOTRtgAppliesInd);
                    row.LiabDocketNo = reader.GetNullableInt32(ordinalLiabDocketNo);
                    result.Add(row);
                }
            }
            return result;
        }
    }
}
