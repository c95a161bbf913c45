/*
 * Loads every XSETGeneralLiabilityClassification row for one XSET header into a typed XSetTable.
 * Load builds a parameterized SELECT and runs it through the supplied database object. It looks up
 * each column's ordinal once, then copies every record into a new
 * GeneralLiabilityClassificationRow and appends it. The query's column list, the ordinal lookups
 * and the row assignments must stay in step, or loading breaks.
 */
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Provides an XSET class to interact with the database table XSetGeneralLiabilityClassification.
    /// </summary>
    /// <seealso cref="XSetTableBase"/>
    public class GeneralLiabilityClassificationLoader : XSetTableLoaderBase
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
            // The table is created before the query runs. A header with no matching rows, say
            // header 42 with none, therefore returns an empty table rather than null.
            var result = new XSetTable<GeneralLiabilityClassificationRow>();

            var command = new SqlCommand(
@"SELECT XSetID, RefXSETID, LinkInd, FixedId, SublineCd, ClsCd, ClsCdDesc, Exposure, TerritoryCd, StateCd, InterestIdNo, PremBasisCd, AlternateWordingCd, SuffixCd, PremOpRt, ProdRt, IfAnyRtgBasisInd, HazardNo
                FROM XSETGeneralLiabilityClassification
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header ID is sent as a typed Int parameter instead of being spliced into the SQL
            // text, so the statement text is the same for every header ID.
            var param_XSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param_XSETHeaderID.Value = xsetHeaderID;

            // The using block disposes the reader when the loop ends or a read throws, before the
            // table is returned.
            using (var reader = database.ExecuteReader(command))
            {
                // Ordinals are looked up by name once, outside the loop, so each record is then
                // read by position. Every name here must appear in the SELECT list above, or the
                // lookup fails before any row is read.
                var XSetIDOrdinal = reader.GetOrdinal("XSetID");
                var RefXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                var LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                var FixedIdOrdinal = reader.GetOrdinal("FixedId");
                var SublineCdOrdinal = reader.GetOrdinal("SublineCd");
                var ClsCdOrdinal = reader.GetOrdinal("ClsCd");
                var ClsCdDescOrdinal = reader.GetOrdinal("ClsCdDesc");
                var ExposureOrdinal = reader.GetOrdinal("Exposure");
                var TerritoryCdOrdinal = reader.GetOrdinal("TerritoryCd");
                var StateCdOrdinal = reader.GetOrdinal("StateCd");
                var InterestIdNoOrdinal = reader.GetOrdinal("InterestIdNo");
                var PremBasisCdOrdinal = reader.GetOrdinal("PremBasisCd");
                var AlternateWordingCdOrdinal = reader.GetOrdinal("AlternateWordingCd");
                var SuffixCdOrdinal = reader.GetOrdinal("SuffixCd");
                var PremOpRtOrdinal = reader.GetOrdinal("PremOpRt");
                var ProdRtOrdinal = reader.GetOrdinal("ProdRt");
                var IfAnyRtgBasisIndOrdinal = reader.GetOrdinal("IfAnyRtgBasisInd");
                var HazardNoOrdinal = reader.GetOrdinal("HazardNo");
                while (reader.Read())
                {
                    var row = new GeneralLiabilityClassificationRow();
                    // XSetID is the only column read with a non-nullable getter, so a NULL in it
                    // makes this read throw. The other columns go through the Nullable and
                    // Defaultable helpers.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(RefXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.FixedId = reader.GetDefaultableString(FixedIdOrdinal);
                    row.SublineCd = reader.GetDefaultableString(SublineCdOrdinal);
                    row.ClsCd = reader.GetDefaultableString(ClsCdOrdinal);
                    row.ClsCdDesc = reader.GetDefaultableString(ClsCdDescOrdinal);
                    row.Exposure = reader.GetDefaultableString(ExposureOrdinal);
                    row.TerritoryCd = reader.GetDefaultableString(TerritoryCdOrdinal);
                    row.StateCd = reader.GetDefaultableString(StateCdOrdinal);
                    row.InterestIdNo = reader.GetNullableInt32(InterestIdNoOrdinal);
                    row.PremBasisCd = reader.GetDefaultableString(PremBasisCdOrdinal);
                    row.AlternateWordingCd = reader.GetDefaultableString(AlternateWordingCdOrdinal);
                    row.SuffixCd = reader.GetDefaultableString(SuffixCdOrdinal);
                    row.PremOpRt = reader.GetNullableDecimal(PremOpRtOrdinal);
                    row.ProdRt = reader.GetNullableDecimal(ProdRtOrdinal);
                    row.IfAnyRtgBasisInd = reader.GetDefaultableString(IfAnyRtgBasisIndOrdinal);
                    row.HazardNo = reader.GetNullableInt32(HazardNoOrdinal);

                    result.Add(row);
                }
            }

            // Rows keep the order in which the reader delivered them. The query has no ORDER BY,
            // so the database decides that order.
            return result;

        }
    }
}
