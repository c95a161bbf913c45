using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Provides an XSET class to interact with the database table XSetGeneric_XSET.
    /// </summary>
    /// <seealso cref="XSetTableBase"/>
    public class Generic_XSETLoader : XSetTableLoaderBase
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
            // A header with no generic rows yields an empty table.
            var result = new XSetTable<Generic_XSETRow>();

            // The three ID columns are nullable integers and the five value columns are strings; a
            // change to a column type must be matched by the reads below.
            var command = new SqlCommand(
@"SELECT XSetID, RefXSETID, LinkInd, ID1, ID2, ID3, Val1, Val2, Val3, Val4, Val5
                FROM XSETGeneric_XSET
                WHERE XSETHeaderID = @XSETHeaderID");
            var param_XSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param_XSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                // Ordinals are looked up once before reading rows.
                var XSetIDOrdinal = reader.GetOrdinal("XSetID");
                var RefXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                var LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                var ID1Ordinal = reader.GetOrdinal("ID1");
                var ID2Ordinal = reader.GetOrdinal("ID2");
                var ID3Ordinal = reader.GetOrdinal("ID3");
                var Val1Ordinal = reader.GetOrdinal("Val1");
                var Val2Ordinal = reader.GetOrdinal("Val2");
                var Val3Ordinal = reader.GetOrdinal("Val3");
                var Val4Ordinal = reader.GetOrdinal("Val4");
                var Val5Ordinal = reader.GetOrdinal("Val5");
                while (reader.Read())
                {
                    var row = new Generic_XSETRow();
                    // XSetID must not be null; every other column here may be.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(RefXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.ID1 = reader.GetNullableInt32(ID1Ordinal);
                    row.ID2 = reader.GetNullableInt32(ID2Ordinal);
                    row.ID3 = reader.GetNullableInt32(ID3Ordinal);
                    // The value columns all go through GetDefaultableString, so any numeric
                    // meaning is left to the consumer.
                    row.Val1 = reader.GetDefaultableString(Val1Ordinal);
                    row.Val2 = reader.GetDefaultableString(Val2Ordinal);
                    row.Val3 = reader.GetDefaultableString(Val3Ordinal);
                    row.Val4 = reader.GetDefaultableString(Val4Ordinal);
                    row.Val5 = reader.GetDefaultableString(Val5Ordinal);

                    result.Add(row);
                }
            }

            return result;
        }
    }
}
