/*
 * Reads every XSETGlassSignInfo record for one XSET header into a typed XSetTable of
 * GlassSignInfoRow objects. Load sends a SELECT filtered by one Int parameter through the supplied
 * database object and looks up all 25 column ordinals once. It then walks the reader, copying each
 * record into a fresh row and adding it to the table. Eighteen columns are read as strings, three
 * as nullable decimals, three as nullable integers and XSetID as a plain integer. The query's
 * column list, the ordinal lookups and the row assignments must stay aligned.
 */
using System.Data.SqlClient;


namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Provides an XSET class to interact with the database table XSetGlassSignInfo.
    /// </summary>
    /// <seealso cref="XSetTableBase"/>
    public class GlassSignInfoLoader : XSetTableLoaderBase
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
            // The table exists before the query runs, so a header with no XSETGlassSignInfo rows
            // yields an empty table, not null.
            var result = new XSetTable<GlassSignInfoRow>();

            var command = new SqlCommand(
@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, PaintedPlatesCd, FixedGASPInd, ObstructionsUSInd, UnusualSettingsAmt, InsForTOGInd, TapeAmt, InsForLOGInd, LetteringAmt, UnderConstInd, GlassSignDefectiveInd, AgentInspectInd, PremisesVacantInd, SignOPNAInd, AllExteriorASFInd, AllExteriorInsInd, AnyGlassStructuralInd, GlassPBMULGInd, AllInteriorGlassInsInd, FactoryBIGInd, BldgUseCd, ScheduleTcd
                FROM XSETGlassSignInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            // A typed Int parameter carries the header ID, so the value never becomes part of the
            // SQL text.
            var param_XSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param_XSETHeaderID.Value = xsetHeaderID;

            // Disposing the reader here closes it whether the loop finishes normally or a read
            // throws partway through.
            using (var reader = database.ExecuteReader(command))
            {
                // All 25 names are resolved once, before the loop, so each record is read by
                // position. A name missing from the SELECT list makes the lookup fail before any
                // record is read.
                var XSetIDOrdinal = reader.GetOrdinal("XSetID");
                var RefXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                var LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                // This column is spelled PKGRefXSETID in the query, here and on the row. Renaming
                // it means changing all three together.
                var PKGRefXSETIDOrdinal = reader.GetOrdinal("PKGRefXSETID");
                var PaintedPlatesCdOrdinal = reader.GetOrdinal("PaintedPlatesCd");
                var FixedGASPIndOrdinal = reader.GetOrdinal("FixedGASPInd");
                var ObstructionsUSIndOrdinal = reader.GetOrdinal("ObstructionsUSInd");
                var UnusualSettingsAmtOrdinal = reader.GetOrdinal("UnusualSettingsAmt");
                var InsForTOGIndOrdinal = reader.GetOrdinal("InsForTOGInd");
                var TapeAmtOrdinal = reader.GetOrdinal("TapeAmt");
                var InsForLOGIndOrdinal = reader.GetOrdinal("InsForLOGInd");
                var LetteringAmtOrdinal = reader.GetOrdinal("LetteringAmt");
                var UnderConstIndOrdinal = reader.GetOrdinal("UnderConstInd");
                var GlassSignDefectiveIndOrdinal = reader.GetOrdinal("GlassSignDefectiveInd");
                var AgentInspectIndOrdinal = reader.GetOrdinal("AgentInspectInd");
                var PremisesVacantIndOrdinal = reader.GetOrdinal("PremisesVacantInd");
                var SignOPNAIndOrdinal = reader.GetOrdinal("SignOPNAInd");
                var AllExteriorASFIndOrdinal = reader.GetOrdinal("AllExteriorASFInd");
                var AllExteriorInsIndOrdinal = reader.GetOrdinal("AllExteriorInsInd");
                var AnyGlassStructuralIndOrdinal = reader.GetOrdinal("AnyGlassStructuralInd");
                var GlassPBMULGIndOrdinal = reader.GetOrdinal("GlassPBMULGInd");
                var AllInteriorGlassInsIndOrdinal = reader.GetOrdinal("AllInteriorGlassInsInd");
                var FactoryBIGIndOrdinal = reader.GetOrdinal("FactoryBIGInd");
                var BldgUseCdOrdinal = reader.GetOrdinal("BldgUseCd");
                var ScheduleTcdOrdinal = reader.GetOrdinal("ScheduleTcd");
                while (reader.Read())
                {
                    var row = new GlassSignInfoRow();
                    // XSetID uses the plain integer getter, so a NULL in that column throws here
                    // instead of producing a row.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(RefXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.PKGRefXSETID = reader.GetNullableInt32(PKGRefXSETIDOrdinal);
                    row.PaintedPlatesCd = reader.GetDefaultableString(PaintedPlatesCdOrdinal);
                    row.FixedGASPInd = reader.GetDefaultableString(FixedGASPIndOrdinal);
                    row.ObstructionsUSInd = reader.GetDefaultableString(ObstructionsUSIndOrdinal);
                    // Assignment order does not matter, because each read goes by its own ordinal.
                    // What matters is that each column keeps a getter matching its type, such as
                    // the decimal getter for this amount.
                    row.UnusualSettingsAmt = reader.GetNullableDecimal(UnusualSettingsAmtOrdinal);
                    row.InsForTOGInd = reader.GetDefaultableString(InsForTOGIndOrdinal);
                    row.TapeAmt = reader.GetNullableDecimal(TapeAmtOrdinal);
                    row.InsForLOGInd = reader.GetDefaultableString(InsForLOGIndOrdinal);
                    row.LetteringAmt = reader.GetNullableDecimal(LetteringAmtOrdinal);
                    row.UnderConstInd = reader.GetDefaultableString(UnderConstIndOrdinal);
                    row.GlassSignDefectiveInd = reader.GetDefaultableString(GlassSignDefectiveIndOrdinal);
                    row.AgentInspectInd = reader.GetDefaultableString(AgentInspectIndOrdinal);
                    row.PremisesVacantInd = reader.GetDefaultableString(PremisesVacantIndOrdinal);
                    row.SignOPNAInd = reader.GetDefaultableString(SignOPNAIndOrdinal);
                    row.AllExteriorASFInd = reader.GetDefaultableString(AllExteriorASFIndOrdinal);
                    row.AllExteriorInsInd = reader.GetDefaultableString(AllExteriorInsIndOrdinal);
                    row.AnyGlassStructuralInd = reader.GetDefaultableString(AnyGlassStructuralIndOrdinal);
                    row.GlassPBMULGInd = reader.GetDefaultableString(GlassPBMULGIndOrdinal);
                    row.AllInteriorGlassInsInd = reader.GetDefaultableString(AllInteriorGlassInsIndOrdinal);
                    row.FactoryBIGInd = reader.GetDefaultableString(FactoryBIGIndOrdinal);
                    row.BldgUseCd = reader.GetDefaultableString(BldgUseCdOrdinal);
                    row.ScheduleTcd = reader.GetDefaultableString(ScheduleTcdOrdinal);

                    // Each row is added as soon as it is filled. If a later record fails, the
                    // exception leaves the method and the partly filled table is never returned.
                    result.Add(row);
                }
            }

            // The query has no ORDER BY, so the order of rows in the table is whatever order the
            // database returned.
            return result;
        }
    }
}
