/*
 * Loads the XSETCommlUmbrellaWatercraft rows for one XSet header into a typed table, using the
 * same steps as the other XSet loaders: parameterized query, ordinal lookup, then mapping each
 * record to a row.
 */
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlUmbrellaWatercraftLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommlUmbrellaWatercraftRow> result = new XSetTable<CommlUmbrellaWatercraftRow>();
            // ParentXSETID and PKGRefXSETID are fetched alongside XSetID; this loader only copies
            // them onto each row and does not resolve or check the rows they point to.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, PKGRefXSETID, WatercraftNo, WatercraftLen, HorsePower
                FROM XSETCommlUmbrellaWatercraft
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameterXSETHeaderID.Value = xsetHeaderID;
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                // Ordinals are fetched once before reading, so each record is mapped by index; a
                // name missing from the SELECT list makes GetOrdinal fail here.
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalParentXSETID = reader.GetOrdinal("ParentXSETID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalPKGRefXSETID = reader.GetOrdinal("PKGRefXSETID");
                int ordinalWatercraftNo = reader.GetOrdinal("WatercraftNo");
                int ordinalWatercraftLen = reader.GetOrdinal("WatercraftLen");
                int ordinalHorsePower = reader.GetOrdinal("HorsePower");
                while(reader.Read())
                {
                    CommlUmbrellaWatercraftRow row = new CommlUmbrellaWatercraftRow();
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(ordinalParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(ordinalLinkInd);
                    row.PKGRefXSETID = reader.GetNullableInt32(ordinalPKGRefXSETID);
                    row.WatercraftNo = reader.GetNullableInt32(ordinalWatercraftNo);
                    row.WatercraftLen = reader.GetNullableInt32(ordinalWatercraftLen);
                    // HorsePower is the only column here read as a Decimal; the other numeric
                    // columns use the nullable Int32 helper.
                    row.HorsePower = reader.GetNullableDecimal(ordinalHorsePower);
                    result.Add(row);
                }
            }
            return result;
        }
    }
}
