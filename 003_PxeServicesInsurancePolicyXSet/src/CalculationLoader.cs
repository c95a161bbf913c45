/*
 * Reads the XSETCalculation rows of one XSET header into a typed table of CalculationRow, each
 * holding its ID columns and a CalculationText string. It runs one parameterized query, resolves
 * the ordinals once, then builds one new row per record. When no records match, the result is an
 * empty table.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CalculationLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<CalculationRow>();

            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, CalculationText
                FROM XSETCalculation
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameterXSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int calculationTextOrdinal = reader.GetOrdinal("CalculationText");
                while (reader.Read())
                {
                    var row = new CalculationRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    // CalculationText goes through GetDefaultableString, so how a NULL text is
                    // represented is decided by that helper.
                    row.CalculationText = reader.GetDefaultableString(calculationTextOrdinal);

                    table.Add(row);
                }
            }

            // Rows keep the reader's order, since the query has no ORDER BY behind it.
            return table;
        }
    }
}
