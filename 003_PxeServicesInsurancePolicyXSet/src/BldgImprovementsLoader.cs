/*
 * Loads the XSETBldgImprovements rows for one XSet header into an XSetTable of BldgImprovementsRow
 * and returns it as XSetTableBase. Load binds the header ID, executes the query through the
 * supplied CDatabase, resolves all sixteen column positions once, then maps each record to a new
 * row and appends it. Most improvement columns come in pairs of a code and a year, and the mapping
 * reads each pair together.
 */
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class BldgImprovementsLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BldgImprovementsRow> xsetTable = new XSetTable<BldgImprovementsRow>();

            // The heating, plumbing, roofing, wiring and other improvements each have a Cd column
            // and a Yr column. Exterior paint uses Tcd and Yr instead, and heating also has a date
            // column, HeatingLSDt. There is no ORDER BY, so rows keep the server's order.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, ExteriorPaintTcd, ExteriorPaintYr, HeatingImprvCd, HeatingImprvYr, HeatingLSDt, PlumbingImprvCd, PlumbingImprvYr, RoofingImprvCd, RoofingImprvYr, WiringImprvCd, WiringImprvYr, OtherImprvCd, OtherImprvYr
                FROM XSETBldgImprovements
                WHERE XSETHeaderID = @XSETHeaderID");
            // The name of this Int parameter must match @XSETHeaderID in the WHERE clause.
            SqlParameter headerParm = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            headerParm.Value = xsetHeaderID;

            // The using block disposes the reader even if a record fails to map.
            using (System.Data.IDataReader dr = database.ExecuteReader(cmd))
            {
                // Each ordinal is resolved once, before the first Read, and reused for every row.
                // A missing column throws here.
                int colXSetID = dr.GetOrdinal("XSetID");
                int colParentXSETID = dr.GetOrdinal("ParentXSETID");
                int colLinkInd = dr.GetOrdinal("LinkInd");
                int colExteriorPaintTcd = dr.GetOrdinal("ExteriorPaintTcd");
                int colExteriorPaintYr = dr.GetOrdinal("ExteriorPaintYr");
                int colHeatingImprvCd = dr.GetOrdinal("HeatingImprvCd");
                int colHeatingImprvYr = dr.GetOrdinal("HeatingImprvYr");
                int colHeatingLSDt = dr.GetOrdinal("HeatingLSDt");
                int colPlumbingImprvCd = dr.GetOrdinal("PlumbingImprvCd");
                int colPlumbingImprvYr = dr.GetOrdinal("PlumbingImprvYr");
                int colRoofingImprvCd = dr.GetOrdinal("RoofingImprvCd");
                int colRoofingImprvYr = dr.GetOrdinal("RoofingImprvYr");
                int colWiringImprvCd = dr.GetOrdinal("WiringImprvCd");
                int colWiringImprvYr = dr.GetOrdinal("WiringImprvYr");
                int colOtherImprvCd = dr.GetOrdinal("OtherImprvCd");
                int colOtherImprvYr = dr.GetOrdinal("OtherImprvYr");

                while (dr.Read())
                {
                    BldgImprovementsRow row = new BldgImprovementsRow();
                    // XSetID is read without a null check, so every improvement row must supply
                    // one.
                    row.XSetID = dr.GetInt32(colXSetID);
                    row.ParentXSETID = dr.GetNullableInt32(colParentXSETID);
                    row.LinkInd = dr.GetNullableInt32(colLinkInd);
                    // Within each pair the code is read as a string and the year as a nullable
                    // integer, so a code can be present while its year is absent, or the other way
                    // round.
                    row.ExteriorPaintTcd = dr.GetDefaultableString(colExteriorPaintTcd);
                    row.ExteriorPaintYr = dr.GetNullableInt32(colExteriorPaintYr);
                    row.HeatingImprvCd = dr.GetDefaultableString(colHeatingImprvCd);
                    row.HeatingImprvYr = dr.GetNullableInt32(colHeatingImprvYr);
                    // HeatingLSDt is the only column in this table read as a date.
                    row.HeatingLSDt = dr.GetNullableDateTime(colHeatingLSDt);
                    row.PlumbingImprvCd = dr.GetDefaultableString(colPlumbingImprvCd);
                    row.PlumbingImprvYr = dr.GetNullableInt32(colPlumbingImprvYr);
                    row.RoofingImprvCd = dr.GetDefaultableString(colRoofingImprvCd);
                    row.RoofingImprvYr = dr.GetNullableInt32(colRoofingImprvYr);
                    row.WiringImprvCd = dr.GetDefaultableString(colWiringImprvCd);
                    row.WiringImprvYr = dr.GetNullableInt32(colWiringImprvYr);
                    row.OtherImprvCd = dr.GetDefaultableString(colOtherImprvCd);
                    row.OtherImprvYr = dr.GetNullableInt32(colOtherImprvYr);
                    xsetTable.Add(row);
                }
            }

            // A header with no improvement rows gets an empty table back.
            return xsetTable;

        }
    }
}
