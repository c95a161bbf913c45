/*
 * Reads the XSETBOPLocationInfo rows of one XSET header into a typed table of BOPLocationInfoRow,
 * using one parameterized query and mapping each record's seven columns into a new row. Unlike the
 * BOECKH loaders, it selects RefXSETID and PKGRefXSETID rather than a ParentXSETID column.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class BOPLocationInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<BOPLocationInfoRow>();

            SqlCommand command = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, ClsCd, RateNo, RateGrp
                FROM XSETBOPLocationInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameterXSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                // Resolved once before reading, so XSetID has ordinal 0 and RateGrp has 6. Any
                // name absent from the SELECT makes GetOrdinal throw.
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int refXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int PKGRefXSETIDOrdinal = reader.GetOrdinal("PKGRefXSETID");
                int clsCdOrdinal = reader.GetOrdinal("ClsCd");
                int rateNoOrdinal = reader.GetOrdinal("RateNo");
                int rateGrpOrdinal = reader.GetOrdinal("RateGrp");
                while (reader.Read())
                {
                    var row = new BOPLocationInfoRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(refXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.PKGRefXSETID = reader.GetNullableInt32(PKGRefXSETIDOrdinal);
                    row.ClsCd = reader.GetDefaultableString(clsCdOrdinal);
                    // RateNo is read as a string while RateGrp is read as Int32, so only RateGrp
                    // arrives as a number.
                    row.RateNo = reader.GetDefaultableString(rateNoOrdinal);
                    row.RateGrp = reader.GetNullableInt32(rateGrpOrdinal);
                    // Added once all seven fields are set; with no matching records the loop never
                    // runs and the table stays empty.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
