/*
 * Reads every XSETGlassSignSchedule row belonging to one XSet header and returns them as a typed
 * table of GlassSignScheduleRow objects. Load builds a single parameterised SELECT and hands it to
 * the CDatabase to run. It then resolves each column's ordinal once, walks the reader, and copies
 * each column into a new row before adding that row to the table. No state survives between calls,
 * so each call issues its own query and returns a fresh table. A header with no rows yields an
 * empty table rather than null.
 */
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class GlassSignScheduleLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        /// <summary>
        /// The result is typed as XSetTableBase so callers can handle the output of any loader
        /// alike; the object actually returned is always an XSetTable&lt;GlassSignScheduleRow&gt;.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<GlassSignScheduleRow> xsetTable = new XSetTable<GlassSignScheduleRow>();

            // The column list here, the GetOrdinal names below and the row assignments must stay
            // in step: a name that is looked up but no longer selected makes GetOrdinal fail
            // before any row is read. No ORDER BY is given, so rows arrive in whatever order the
            // server returns them.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PkgRefXSETID, CompanyKey, AgencyKey, ScheduleTcd, NumMotelRooms, NumPlates, PlateSizeLen, PlateSizeWidth, PlateSizeArea, SafetyGlassInd, KindGlassClsCd, GlassPUBldgCd, ItemDesc, UseAndPositionInBldgDesc, NumPLPLPymt, InsideOutsideSignCd, GlassBldgInteriorInd, GlassTEInd, Length, ItemValAmt, LimitAmt, DeductibleAmt
                FROM XSETGlassSignSchedule
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            // The header id is passed as a typed Int parameter rather than spliced into the SQL
            // text, so the command text is identical for every header.
            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            // The using block closes the reader when the loop ends or when an exception escapes,
            // and the table is fully built before that happens.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Ordinals are resolved once before the loop, so each row is read by position
                // instead of by a name lookup for every field.
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int refXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int pkgRefXSETIDOrdinal = reader.GetOrdinal("PkgRefXSETID");
                int companyKeyOrdinal = reader.GetOrdinal("CompanyKey");
                int agencyKeyOrdinal = reader.GetOrdinal("AgencyKey");
                int scheduleTcdOrdinal = reader.GetOrdinal("ScheduleTcd");
                int numMotelRoomsOrdinal = reader.GetOrdinal("NumMotelRooms");
                int numPlatesOrdinal = reader.GetOrdinal("NumPlates");
                int plateSizeLenOrdinal = reader.GetOrdinal("PlateSizeLen");
                int plateSizeWidthOrdinal = reader.GetOrdinal("PlateSizeWidth");
                int plateSizeAreaOrdinal = reader.GetOrdinal("PlateSizeArea");
                int safetyGlassIndOrdinal = reader.GetOrdinal("SafetyGlassInd");
                int kindGlassClsCdOrdinal = reader.GetOrdinal("KindGlassClsCd");
                int glassPUBldgCdOrdinal = reader.GetOrdinal("GlassPUBldgCd");
                int itemDescOrdinal = reader.GetOrdinal("ItemDesc");
                int useAndPositionInBldgDescOrdinal = reader.GetOrdinal("UseAndPositionInBldgDesc");
                int numPLPLPymtOrdinal = reader.GetOrdinal("NumPLPLPymt");
                int insideOutsideSignCdOrdinal = reader.GetOrdinal("InsideOutsideSignCd");
                int glassBldgInteriorIndOrdinal = reader.GetOrdinal("GlassBldgInteriorInd");
                int glassTEIndOrdinal = reader.GetOrdinal("GlassTEInd");
                int lengthOrdinal = reader.GetOrdinal("Length");
                int itemValAmtOrdinal = reader.GetOrdinal("ItemValAmt");
                int limitAmtOrdinal = reader.GetOrdinal("LimitAmt");
                int deductibleAmtOrdinal = reader.GetOrdinal("DeductibleAmt");

                while (reader.Read())
                {
                    GlassSignScheduleRow row = new GlassSignScheduleRow();

                    // XSetID goes through GetInt32 with no NULL handling, so a NULL in that column
                    // would make the read fail; every other column uses a nullable or defaultable
                    // helper.
                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(refXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.PkgRefXSETID = reader.GetNullableInt32(pkgRefXSETIDOrdinal);
                    row.CompanyKey = reader.GetDefaultableString(companyKeyOrdinal);
                    row.AgencyKey = reader.GetNullableInt32(agencyKeyOrdinal);
                    row.ScheduleTcd = reader.GetDefaultableString(scheduleTcdOrdinal);
                    row.NumMotelRooms = reader.GetNullableInt32(numMotelRoomsOrdinal);
                    row.NumPlates = reader.GetNullableInt32(numPlatesOrdinal);
                    row.PlateSizeLen = reader.GetNullableInt32(plateSizeLenOrdinal);
                    row.PlateSizeWidth = reader.GetNullableInt32(plateSizeWidthOrdinal);
                    row.PlateSizeArea = reader.GetNullableInt32(plateSizeAreaOrdinal);
                    row.SafetyGlassInd = reader.GetDefaultableString(safetyGlassIndOrdinal);
                    row.KindGlassClsCd = reader.GetDefaultableString(kindGlassClsCdOrdinal);
                    row.GlassPUBldgCd = reader.GetDefaultableString(glassPUBldgCdOrdinal);
                    row.ItemDesc = reader.GetDefaultableString(itemDescOrdinal);
                    row.UseAndPositionInBldgDesc = reader.GetDefaultableString(useAndPositionInBldgDescOrdinal);
                    row.NumPLPLPymt = reader.GetNullableInt32(numPLPLPymtOrdinal);
                    row.InsideOutsideSignCd = reader.GetDefaultableString(insideOutsideSignCdOrdinal);
                    row.GlassBldgInteriorInd = reader.GetDefaultableString(glassBldgInteriorIndOrdinal);
                    row.GlassTEInd = reader.GetDefaultableString(glassTEIndOrdinal);
                    // Length and the three amount columns are read as nullable decimals, while the
                    // plate sizes and counts above are read as nullable whole numbers.
                    row.Length = reader.GetNullableDecimal(lengthOrdinal);
                    row.ItemValAmt = reader.GetNullableDecimal(itemValAmtOrdinal);
                    row.LimitAmt = reader.GetNullableDecimal(limitAmtOrdinal);
                    row.DeductibleAmt = reader.GetNullableDecimal(deductibleAmtOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
