using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Provides an XSET class to interact with the database table XSetFinancialResponsibility.
    /// </summary>
    /// <seealso cref="XSetTableBase"/>
    public class FinancialResponsibilityLoader : XSetTableLoaderBase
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
            // An empty table is returned when the header has no filings.
            var result = new XSetTable<FinancialResponsibilityRow>();

            // Every selected column needs a matching GetOrdinal call below; renaming one in only
            // one place throws at GetOrdinal.
            var command = new SqlCommand(
@"SELECT XSetID, ParentXSETID, LinkInd, FilingCd, FilingTcd, FilingStatusCd, FilingStateCd, FilingReasonCd, FilingOriginalDt, FilingTerm
                FROM XSETFinancialResponsibility
                WHERE XSETHeaderID = @XSETHeaderID");
            var param_XSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param_XSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                // Ordinals are resolved once per result set and reused for every row.
                var XSetIDOrdinal = reader.GetOrdinal("XSetID");
                var ParentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                var LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                var FilingCdOrdinal = reader.GetOrdinal("FilingCd");
                var FilingTcdOrdinal = reader.GetOrdinal("FilingTcd");
                var FilingStatusCdOrdinal = reader.GetOrdinal("FilingStatusCd");
                var FilingStateCdOrdinal = reader.GetOrdinal("FilingStateCd");
                var FilingReasonCdOrdinal = reader.GetOrdinal("FilingReasonCd");
                var FilingOriginalDtOrdinal = reader.GetOrdinal("FilingOriginalDt");
                var FilingTermOrdinal = reader.GetOrdinal("FilingTerm");


                while (reader.Read())
                {
                    var row = new FinancialResponsibilityRow();
                    // XSetID is read as a plain Int32, so a null in that column throws instead of
                    // loading.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(ParentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.FilingCd = reader.GetDefaultableString(FilingCdOrdinal);
                    row.FilingTcd = reader.GetDefaultableString(FilingTcdOrdinal);
                    row.FilingStatusCd = reader.GetDefaultableString(FilingStatusCdOrdinal);
                    row.FilingStateCd = reader.GetDefaultableString(FilingStateCdOrdinal);
                    row.FilingReasonCd = reader.GetDefaultableString(FilingReasonCdOrdinal);
                    // A missing original filing date stays null rather than taking a default date.
                    row.FilingOriginalDt = reader.GetNullableDateTime(FilingOriginalDtOrdinal);
                    // FilingTerm is read as a nullable byte, so the column must hold a byte-sized
                    // value; a wider column type fails at this read.
                    row.FilingTerm = reader.GetNullableByte(FilingTermOrdinal);
                    result.Add(row);
                }
            }

            return result;
        }
    }
}
