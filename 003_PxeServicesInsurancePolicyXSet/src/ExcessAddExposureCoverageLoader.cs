/*
 * Reads XSETExcessAddExposureCoverage rows for one header into ExcessAddExposureCoverageRow
 * objects collected in an XSetTable. Each row gets the key columns, a sequence number and two code
 * strings.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using PxeServices;
    using SISNetUtilities;
    using System.Data;
    using System.Data.SqlClient;

    public class ExcessAddExposureCoverageLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<ExcessAddExposureCoverageRow> table = new XSetTable<ExcessAddExposureCoverageRow>();

            //
            // Load rows from database
            //
            var command = new SqlCommand(
@"SELECT XSetID, LinkInd, ParentXSETID, PKGRefXSETID, Seq, EmpLiabSubjectToCd, PollutionCovCd
                FROM XSETExcessAddExposureCoverage
                WHERE XSETHeaderID = @XSETHeaderID");
            // The parameter name must match @XSETHeaderID in the query text, or the database
            // rejects the statement.
            var idParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            idParam.Value = xsetHeaderID;

            using (var r = database.ExecuteReader(command))
            {
                // The SELECT list puts LinkInd before ParentXSETID, unlike some sibling loaders,
                // but columns are found by name through GetOrdinal, so their order does not
                // matter.
                int xsetID                      = r.GetOrdinal("XSetID");
                int linkInd                     = r.GetOrdinal("LinkInd");
                int parentXSETID                = r.GetOrdinal("ParentXSETID");
                int pKGRefXSETID                = r.GetOrdinal("PKGRefXSETID");
                int seq                         = r.GetOrdinal("Seq");
                int empLiabSubjectToCd          = r.GetOrdinal("EmpLiabSubjectToCd");
                int pollutionCovCd              = r.GetOrdinal("PollutionCovCd");

                while (r.Read())
                {
                    var row = new ExcessAddExposureCoverageRow();
                    row.XSetID                  = r.GetInt32(xsetID);
                    row.LinkInd                 = r.GetNullableInt32(linkInd);
                    row.ParentXSETID            = r.GetNullableInt32(parentXSETID);
                    // PKGRefXSETID is a third optional key column alongside ParentXSETID, read
                    // with the same nullable getter.
                    row.PKGRefXSETID            = r.GetNullableInt32(pKGRefXSETID);
                    // Seq uses the nullable Int16 getter, so it must stay a 16-bit column; values
                    // beyond 32767 cannot be represented.
                    row.Seq                     = r.GetNullableInt16(seq);
                    row.EmpLiabSubjectToCd      = r.GetDefaultableString(empLiabSubjectToCd);
                    row.PollutionCovCd          = r.GetDefaultableString(pollutionCovCd);
                    
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
