using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Provides an XSET class to interact with the database table XSetFloorInfo.
    /// </summary>
    /// <seealso cref="XSetTableBase"/>
    public class FloorInfoLoader : XSetTableLoaderBase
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
            // An empty table, not null, is returned when the header has no floor records.
            var result = new XSetTable<FloorInfoRow>();

            // Keep this column list and the GetOrdinal names below in step; a column missing from
            // the select makes GetOrdinal throw.
            var command = new SqlCommand(
@"SELECT XSetID, ParentXSETID, LinkInd, Floor, RangeStart, RangeEnd, RangeTotalNo
                FROM XSETFloorInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            var param_XSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param_XSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                // Ordinals are looked up once and reused for each row.
                var XSetIDOrdinal = reader.GetOrdinal("XSetID");
                var ParentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                var LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                var FloorOrdinal = reader.GetOrdinal("Floor");
                var RangeStartOrdinal = reader.GetOrdinal("RangeStart");
                var RangeEndOrdinal = reader.GetOrdinal("RangeEnd");
                var RangeTotalNoOrdinal = reader.GetOrdinal("RangeTotalNo");
                while (reader.Read())
                {
                    var row = new FloorInfoRow();
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(ParentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    // Floor is read as a string, while the range values are nullable integers.
                    row.Floor = reader.GetDefaultableString(FloorOrdinal);
                    // Each range bound can be null on its own; nothing here checks that RangeStart
                    // is at most RangeEnd or that RangeTotalNo agrees with them.
                    row.RangeStart = reader.GetNullableInt32(RangeStartOrdinal);
                    row.RangeEnd = reader.GetNullableInt32(RangeEndOrdinal);
                    row.RangeTotalNo = reader.GetNullableInt32(RangeTotalNoOrdinal);

                    result.Add(row);
                }
            }

            return result;
        }
    }
}
