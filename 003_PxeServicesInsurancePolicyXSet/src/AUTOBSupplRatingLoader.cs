/*
 * Loads every XSETAUTOBSupplRating row that belongs to one XSet header and returns them as a typed
 * XSetTable. Load builds a query filtered by the header ID and runs it through the supplied
 * CDatabase. It looks up each column's position once, then turns each record into a new
 * AUTOBSupplRatingRow and adds it to the table. Because the class overrides Load from
 * XSetTableLoaderBase, the result is returned as XSetTableBase, so the caller needs no knowledge
 * of the row type. No state is kept between calls: each call creates its own command, reader and
 * table.
 */
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class AUTOBSupplRatingLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<AUTOBSupplRatingRow> xsetTable = new XSetTable<AUTOBSupplRatingRow>();

            // Each column in this list is later found by name, so its place in the list does not
            // have to follow the order of the assignments. For example, PrevYrGrossRcpts and
            // LastYrGrossRcpts come after the power-unit columns here but are still read
            // correctly. The query has no ORDER BY, so rows reach the table in whatever order the
            // server returns them.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSetID, LinkInd, WorkCompInd, CurrYrGrossRcpts, NextYrGrossRcpts, GrossRcptsBasisInd, PrevYrMilage, LastYrMilage, CurrYrMilage, NextYrMilage, PrevYrPwrUnits, LastYrPwrUnits, CurrYrPwrUnits, NextYrPwrUnits, PrevYrGrossRcpts, LastYrGrossRcpts, RatingStateCD, NumVehCovered, NumVehInFleet, NumVehPDDisc
                FROM XSETAUTOBSupplRating
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header ID is bound as a typed Int parameter rather than written into the SQL
            // text. The parameter name must match @XSETHeaderID in the WHERE clause.
            SqlParameter headerParm = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            headerParm.Value = xsetHeaderID;

            // The using block disposes the reader both when the loop finishes and when a read
            // throws partway through. In the second case the partly filled table is dropped,
            // because the exception skips the return.
            using (System.Data.IDataReader dr = database.ExecuteReader(cmd))
            {
                // Column positions are looked up once, before any row is read, and every row
                // reuses them. A column missing from the result makes GetOrdinal throw before any
                // row is built.
                int colXSetID = dr.GetOrdinal("XSetID");
                int colParentXSetID = dr.GetOrdinal("ParentXSetID");
                int colLinkInd = dr.GetOrdinal("LinkInd");
                int colWorkCompInd = dr.GetOrdinal("WorkCompInd");
                int colCurrYrGrossRcpts = dr.GetOrdinal("CurrYrGrossRcpts");
                int colNextYrGrossRcpts = dr.GetOrdinal("NextYrGrossRcpts");
                int colGrossRcptsBasisInd = dr.GetOrdinal("GrossRcptsBasisInd");
                int colPrevYrMilage = dr.GetOrdinal("PrevYrMilage");
                int colLastYrMilage = dr.GetOrdinal("LastYrMilage");
                int colCurrYrMilage = dr.GetOrdinal("CurrYrMilage");
                int colNextYrMilage = dr.GetOrdinal("NextYrMilage");
                int colPrevYrPwrUnits = dr.GetOrdinal("PrevYrPwrUnits");
                int colLastYrPwrUnits = dr.GetOrdinal("LastYrPwrUnits");
                int colCurrYrPwrUnits = dr.GetOrdinal("CurrYrPwrUnits");
                int colNextYrPwrUnits = dr.GetOrdinal("NextYrPwrUnits");
                int colPrevYrGrossRcpts = dr.GetOrdinal("PrevYrGrossRcpts");
                int colLastYrGrossRcpts = dr.GetOrdinal("LastYrGrossRcpts");
                int colRatingStateCD = dr.GetOrdinal("RatingStateCD");
                int colNumVehCovered = dr.GetOrdinal("NumVehCovered");
                int colNumVehInFleet = dr.GetOrdinal("NumVehInFleet");
                int colNumVehPDDisc = dr.GetOrdinal("NumVehPDDisc");

                while (dr.Read())
                {
                    AUTOBSupplRatingRow row = new AUTOBSupplRatingRow();
                    // XSetID is read with the plain GetInt32 and no null check, so every returned
                    // row is expected to have a value in this column.
                    row.XSetID = dr.GetInt32(colXSetID);
                    row.ParentXSetID = dr.GetNullableInt32(colParentXSetID);
                    row.LinkInd = dr.GetNullableInt32(colLinkInd);
                    row.WorkCompInd = dr.GetDefaultableString(colWorkCompInd);
                    row.CurrYrGrossRcpts = dr.GetNullableDecimal(colCurrYrGrossRcpts);
                    row.NextYrGrossRcpts = dr.GetNullableDecimal(colNextYrGrossRcpts);
                    row.GrossRcptsBasisInd = dr.GetDefaultableString(colGrossRcptsBasisInd);
                    row.PrevYrMilage = dr.GetNullableDecimal(colPrevYrMilage);
                    row.LastYrMilage = dr.GetNullableDecimal(colLastYrMilage);
                    row.CurrYrMilage = dr.GetNullableDecimal(colCurrYrMilage);
                    row.NextYrMilage = dr.GetNullableDecimal(colNextYrMilage);
                    row.PrevYrPwrUnits = dr.GetNullableInt32(colPrevYrPwrUnits);
                    row.LastYrPwrUnits = dr.GetNullableInt32(colLastYrPwrUnits);
                    row.CurrYrPwrUnits = dr.GetNullableInt32(colCurrYrPwrUnits);
                    row.NextYrPwrUnits = dr.GetNullableInt32(colNextYrPwrUnits);
                    row.PrevYrGrossRcpts = dr.GetNullableDecimal(colPrevYrGrossRcpts);
                    row.LastYrGrossRcpts = dr.GetNullableDecimal(colLastYrGrossRcpts);
                    row.RatingStateCD = dr.GetDefaultableString(colRatingStateCD);
                    // The three vehicle counts are read with GetNullableInt16, while the
                    // power-unit counts use the Int32 reader. Each reader method has to match the
                    // type of the row property it is assigned to.
                    row.NumVehCovered = dr.GetNullableInt16(colNumVehCovered);
                    row.NumVehInFleet = dr.GetNullableInt16(colNumVehInFleet);
                    row.NumVehPDDisc = dr.GetNullableInt16(colNumVehPDDisc);
                    xsetTable.Add(row);
                }
            }

            // When no rows match the header ID the loop never runs, and the empty table is
            // returned rather than null.
            return xsetTable;

        }
    }
}
