/*
 * Loads the XSETEmploymentInfo rows for one XSet header into an XSetTable of EmploymentInfoRow. It
 * follows the same query, ordinal lookup and per-row copy sequence as the other XSet table
 * loaders, with ParentXSETID rather than RefXSETID as the link column.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using PxeServices;
    using SISNetUtilities;
    using System.Data;
    using System.Data.SqlClient;

    public class EmploymentInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<EmploymentInfoRow> table = new XSetTable<EmploymentInfoRow>();

            //
            // Load rows from database
            //
            var command = new SqlCommand(
@"SELECT XSetID, ParentXSETID, LinkInd, OccupationClsCd, OccupationDesc, EmployedYrs, CurEmpYrs, PrevOccupationYrs
                FROM XSETEmploymentInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            var idParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            idParam.Value = xsetHeaderID;

            using (var r = database.ExecuteReader(command))
            {
                // Ordinals are resolved once before reading; each name must match a column in the
                // SELECT above.
                int xsetID                      = r.GetOrdinal("XSetID");
                int parentXSETID                = r.GetOrdinal("ParentXSETID");
                int linkInd                     = r.GetOrdinal("LinkInd");
                int occupationClsCd             = r.GetOrdinal("OccupationClsCd");
                int occupationDesc              = r.GetOrdinal("OccupationDesc");
                int employedYrs                 = r.GetOrdinal("EmployedYrs");
                int curEmpYrs                   = r.GetOrdinal("CurEmpYrs");
                int prevOccupationYrs           = r.GetOrdinal("PrevOccupationYrs");

                while (r.Read())
                {
                    var row = new EmploymentInfoRow();
                    // Only XSetID is read as non-nullable; a NULL there throws and stops the load.
                    row.XSetID                  = r.GetInt32(xsetID);
                    row.ParentXSETID            = r.GetNullableInt32(parentXSETID);
                    row.LinkInd                 = r.GetNullableInt32(linkInd);
                    row.OccupationClsCd         = r.GetDefaultableString(occupationClsCd);
                    row.OccupationDesc          = r.GetDefaultableString(occupationDesc);
                    // The three year counts use nullable byte getters, so stored values must fit
                    // the 0 to 255 byte range and come from a byte-sized database type.
                    row.EmployedYrs             = r.GetNullableByte(employedYrs);
                    row.CurEmpYrs               = r.GetNullableByte(curEmpYrs);
                    row.PrevOccupationYrs       = r.GetNullableByte(prevOccupationYrs);
                    
                    // An empty result set leaves the table empty, and the table is still returned
                    // rather than null.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
