/*
 * Reads the location rows for one XSET header, 22 columns each, into an XSetTable of LocationRow
 * and returns it as XSetTableBase. Several loaders here carry a ParentXSETID, but these rows carry
 * a RefXSETID instead, copied as a nullable integer. Ordinals are resolved once by name, and each
 * reader record then fills one new row, which is added in reader order. Most descriptive fields
 * are copied as strings, with only a few numeric or decimal columns.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data;
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class LocationLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<LocationRow> locationTable = new XSetTable<LocationRow>();

            SqlCommand cmd = new SqlCommand
            (@"SELECT XSetID, RefXSETID, LinkInd, LocTcd, LocNo, FixedId, TaxTcd, TaxCd, CountyTownCd, RiskLocCd, FireDistrict, FireDistrictCd, LegalDesc, PlaceCd, SubLocInd, CityLimitInd, InterestCd, YrBuilt, AreaOccupied, NumEmployees, AnnRevenues, BusNature
                FROM XSETLocation
                WHERE XSETHeaderID = @XSETHeaderID");
            
            // The header ID is bound as a typed Int parameter that matches the @XSETHeaderID
            // placeholder in the query.
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // This list of names and the SELECT list must stay in step. Any name missing from
                // the SELECT makes GetOrdinal throw before a single row is built, while the order
                // of these lines does not matter.
                int xsetIDIndex = reader.GetOrdinal("XSetID");
                int refXSETIDIndex = reader.GetOrdinal("RefXSETID");
                int linkIndIndex = reader.GetOrdinal("LinkInd");
                int locTcdIndex = reader.GetOrdinal("LocTcd");
                int locNoIndex = reader.GetOrdinal("LocNo");
                int fixedIdIndex = reader.GetOrdinal("FixedId");
                int taxTcdIndex = reader.GetOrdinal("TaxTcd");
                int taxCdIndex = reader.GetOrdinal("TaxCd");
                int countyTownCdIndex = reader.GetOrdinal("CountyTownCd");
                int riskLocCdIndex = reader.GetOrdinal("RiskLocCd");
                int fireDistrictIndex = reader.GetOrdinal("FireDistrict");
                int fireDistrictCdIndex = reader.GetOrdinal("FireDistrictCd");
                int legalDescIndex = reader.GetOrdinal("LegalDesc");
                int placeCdIndex = reader.GetOrdinal("PlaceCd");
                int subLocIndIndex = reader.GetOrdinal("SubLocInd");
                int cityLimitIndIndex = reader.GetOrdinal("CityLimitInd");
                int interestCdIndex = reader.GetOrdinal("InterestCd");
                int yrBuiltIndex = reader.GetOrdinal("YrBuilt");
                int areaOccupiedIndex = reader.GetOrdinal("AreaOccupied");
                int numEmployeesIndex = reader.GetOrdinal("NumEmployees");
                int annRevenuesIndex = reader.GetOrdinal("AnnRevenues");
                int busNatureIndex = reader.GetOrdinal("BusNature");

                while (reader.Read())
                {
                    LocationRow newRow = new LocationRow();
                    // XSetID uses plain GetInt32, so the code expects a value on every row,
                    // whereas every other column here goes through a nullable or defaultable
                    // helper.
                    newRow.XSetID = reader.GetInt32(xsetIDIndex);
                    // This table links through RefXSETID rather than ParentXSETID, so code that
                    // walks parent links across loaders must treat Location rows separately.
                    newRow.RefXSETID = reader.GetNullableInt32(refXSETIDIndex);
                    newRow.LinkInd = reader.GetNullableInt32(linkIndIndex);
                    newRow.LocTcd = reader.GetDefaultableString(locTcdIndex);
                    // LocNo is read as a 32-bit integer, while YrBuilt and NumEmployees further
                    // down use the 16-bit reader.
                    newRow.LocNo = reader.GetNullableInt32(locNoIndex);
                    newRow.FixedId = reader.GetDefaultableString(fixedIdIndex);
                    newRow.TaxTcd = reader.GetDefaultableString(taxTcdIndex);
                    newRow.TaxCd = reader.GetDefaultableString(taxCdIndex);
                    newRow.CountyTownCd = reader.GetDefaultableString(countyTownCdIndex);
                    newRow.RiskLocCd = reader.GetDefaultableString(riskLocCdIndex);
                    newRow.FireDistrict = reader.GetDefaultableString(fireDistrictIndex);
                    newRow.FireDistrictCd = reader.GetDefaultableString(fireDistrictCdIndex);
                    newRow.LegalDesc = reader.GetDefaultableString(legalDescIndex);
                    newRow.PlaceCd = reader.GetDefaultableString(placeCdIndex);
                    newRow.SubLocInd = reader.GetDefaultableString(subLocIndIndex);
                    newRow.CityLimitInd = reader.GetDefaultableString(cityLimitIndIndex);
                    newRow.InterestCd = reader.GetDefaultableString(interestCdIndex);
                    // YrBuilt goes through the 16-bit reader; a year such as 1987 fits well inside
                    // the short range that ends at 32767.
                    newRow.YrBuilt = reader.GetNullableInt16(yrBuiltIndex);
                    // AreaOccupied is read as a string, not a number, so any arithmetic on it
                    // needs a parse first.
                    newRow.AreaOccupied = reader.GetDefaultableString(areaOccupiedIndex);
                    newRow.NumEmployees = reader.GetNullableInt16(numEmployeesIndex);
                    // AnnRevenues is the only decimal column in this table.
                    newRow.AnnRevenues = reader.GetNullableDecimal(annRevenuesIndex);
                    newRow.BusNature = reader.GetDefaultableString(busNatureIndex);

                    locationTable.Add(newRow);
                }
            }
            // Returns an empty table when the header has no location rows.
            return locationTable;
        }
    }
}
