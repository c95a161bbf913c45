/*
 * Reads the XSETCommlPropertyOption rows for one XSet header into a table of
 * CommlPropertyOptionRow objects. It uses the same query, ordinal-lookup and per-row mapping
 * sequence as the other loaders in this namespace. The SELECT is filtered by a typed Int parameter
 * and ordinals are resolved once before reading. Each record becomes one row, appended in reader
 * order, and no matching records yields an empty table.
 */
using System.Data;
using PxeServices;

using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlPropertyOptionLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommlPropertyOptionRow> table = new XSetTable<CommlPropertyOptionRow>();
			SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, OptionTitleCD, OptionInfoCD1, OptionInfoCD2, NumValFmtCd, NumVal, OptionInfoCD3
                                        FROM XSETCommlPropertyOption
                                        WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                
                // Looking the ordinals up by name before the loop means the mapping depends only
                // on the names matching, not on the column order written in the SELECT.
                int XSetIDOrdinal = reader.GetOrdinal("XSetID");
                int ParentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                int OptionTitleCDOrdinal = reader.GetOrdinal("OptionTitleCD");
                int OptionInfoCD1Ordinal = reader.GetOrdinal("OptionInfoCD1");
                int OptionInfoCD2Ordinal = reader.GetOrdinal("OptionInfoCD2");
                int NumValFmtCdOrdinal = reader.GetOrdinal("NumValFmtCd");
                int NumValOrdinal = reader.GetOrdinal("NumVal");
                int OptionInfoCD3Ordinal = reader.GetOrdinal("OptionInfoCD3");

                while (reader.Read())
                {
                    CommlPropertyOptionRow row = new CommlPropertyOptionRow();

                    // Only XSetID uses the non-nullable reader. OptionInfoCD3 is assigned after
                    // NumVal, matching its place in the SELECT list, but since reads go by ordinal
                    // the order of these assignments has no effect.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(ParentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.OptionTitleCD = reader.GetDefaultableString(OptionTitleCDOrdinal);
                    row.OptionInfoCD1 = reader.GetDefaultableString(OptionInfoCD1Ordinal);
                    row.OptionInfoCD2 = reader.GetDefaultableString(OptionInfoCD2Ordinal);
                    row.NumValFmtCd = reader.GetDefaultableString(NumValFmtCdOrdinal);
                    row.NumVal = reader.GetNullableDecimal(NumValOrdinal);
                    row.OptionInfoCD3 = reader.GetDefaultableString(OptionInfoCD3Ordinal);

                    table.Add(row);
                }
            }
                        
            return table;
        }
    }
}
