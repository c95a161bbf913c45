using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Provides an XSET class to interact with the database table XSetForms.
    /// </summary>
    /// <seealso cref="XSetTableBase"/>
    public class FormsLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Performs the specified database query and returns a specialized view of the results.
        /// </summary> 
        /// <param name="database">The database containing the data to be loaded into the returned table.</param>
        /// <param name="xsetHeaderID">The ID of the XSET header the XSET data should be loaded for.</param>
        /// <returns>The XSET table that has results of the specified query plus its smarts.</returns>
        /// <seealso cref="XSetTableBase" />
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            // An empty table, not null, comes back when no rows match.
            var result = new XSetTable<FormsRow>();

            // This table is selected with RefXSETID and has no ParentXSETID column.
            var command = new SqlCommand(
@"SELECT XSetID, RefXSETID, LinkInd, PkgRefXSETID
                FROM XSETForms
                WHERE XSETHeaderID = @XSETHeaderID");
            var param_XSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param_XSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                // Ordinals are resolved once and reused for every row.
                var XSetIDOrdinal = reader.GetOrdinal("XSetID");
                var RefXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                var LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                var PkgRefXSETIDOrdinal = reader.GetOrdinal("PkgRefXSETID");
                while (reader.Read())
                {
                    var row = new FormsRow();
                    // Only XSetID is non-nullable; every other column here may be null.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(RefXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.PkgRefXSETID = reader.GetNullableInt32(PkgRefXSETIDOrdinal);

                    result.Add(row);
                }
            }

            return result;
        }
    }
}
