/*
 * Reads the XSETCommlRateState rows tied to one XSet header and returns them as a table of
 * CommlRateStateRow objects. The query is filtered by the header ID bound as an Int parameter, and
 * column ordinals are fetched once. Each record becomes one row, appended in the order the reader
 * returns it.
 */
using System.Data;
using PxeServices;

using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlRateStateLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommlRateStateRow> table = new XSetTable<CommlRateStateRow>();
			SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, WorkCompInd, StateCd, RtDt, NAICCd
                                        FROM XSETCommlRateState
                                        WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                
                // Resolving ordinals before the first Read makes a missing column fail before any
                // row is built, and lets the loop read by index.
                int XSetIDOrdinal = reader.GetOrdinal("XSetID");
                int RefXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                int PKGRefXSETIDOrdinal = reader.GetOrdinal("PKGRefXSETID");
                int WorkCompIndOrdinal = reader.GetOrdinal("WorkCompInd");
                int StateCdOrdinal = reader.GetOrdinal("StateCd");
                int RtDtOrdinal = reader.GetOrdinal("RtDt");
                int NAICCdOrdinal = reader.GetOrdinal("NAICCd");

                while (reader.Read())
                {
                    CommlRateStateRow row = new CommlRateStateRow();

                    // XSetID is the only value read as a required Int32. RefXSETID, PKGRefXSETID
                    // and LinkInd go through the nullable Int32 helper, while WorkCompInd, StateCd
                    // and NAICCd are kept as strings.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(RefXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.PKGRefXSETID = reader.GetNullableInt32(PKGRefXSETIDOrdinal);
                    row.WorkCompInd = reader.GetDefaultableString(WorkCompIndOrdinal);
                    row.StateCd = reader.GetDefaultableString(StateCdOrdinal);
                    row.RtDt = reader.GetNullableDateTime(RtDtOrdinal);
                    row.NAICCd = reader.GetDefaultableString(NAICCdOrdinal);

                    table.Add(row);
                }
            }
                        
            return table;
        }
    }
}
