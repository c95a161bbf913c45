/*
 * Loads the XSETAddress rows for one XSet header into an XSetTable of AddressRow objects. Load
 * runs a query parameterised on the header ID through the supplied CDatabase and caches the
 * ordinal of each of its 15 columns. Each reader row becomes one AddressRow, appended in reader
 * order. Apart from XSetID, ParentXSETID and LinkInd, every field is text read through
 * GetDefaultableString.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class AddressLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // This table is returned as is, and empty, when no address row belongs to the header.
            var results = new XSetTable<AddressRow>();

            const string sql = 
                @"SELECT XSetID, ParentXSETID, LinkInd, AddrTcd, Addr1, Addr2, City, StateCd, ZIPCd, County, Country, Addr3, Addr4, TaxCd, CountyTownCd
                FROM XSETAddress
                WHERE XSETHeaderID = @XSETHeaderID";
            var cmd = new SqlCommand(sql);
            // SqlDbType.Int matches the int header ID passed to Load.
            SqlParameter headerIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIDParam.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Ordinals come from the result schema, so they are valid before the first Read
                // and are reused for every row.
                int xsetIDCol = reader.GetOrdinal("XSetID"); 
                int parentXSETIDCol = reader.GetOrdinal("ParentXSETID"); 
                int linkIndCol = reader.GetOrdinal("LinkInd"); 
                int addrTcdCol = reader.GetOrdinal("AddrTcd"); 
                int addr1Col = reader.GetOrdinal("Addr1"); 
                int addr2Col = reader.GetOrdinal("Addr2"); 
                int cityCol = reader.GetOrdinal("City"); 
                int stateCdCol = reader.GetOrdinal("StateCd"); 
                int zIPCdCol = reader.GetOrdinal("ZIPCd"); 
                int countyCol = reader.GetOrdinal("County"); 
                int countryCol = reader.GetOrdinal("Country"); 
                int addr3Col = reader.GetOrdinal("Addr3"); 
                int addr4Col = reader.GetOrdinal("Addr4"); 
                int taxCdCol = reader.GetOrdinal("TaxCd"); 
                int countyTownCdCol = reader.GetOrdinal("CountyTownCd"); 
                while (reader.Read())
                {
                    var xset = new AddressRow();
                    // A NULL XSetID throws from GetInt32; ParentXSETID and LinkInd accept NULL
                    // through GetNullableInt32.
                    xset.XSetID = reader.GetInt32(xsetIDCol); 
                    xset.ParentXSETID = reader.GetNullableInt32(parentXSETIDCol); 
                    xset.LinkInd = reader.GetNullableInt32(linkIndCol); 
                    xset.AddrTcd = reader.GetDefaultableString(addrTcdCol); 
                    xset.Addr1 = reader.GetDefaultableString(addr1Col); 
                    xset.Addr2 = reader.GetDefaultableString(addr2Col); 
                    xset.City = reader.GetDefaultableString(cityCol); 
                    xset.StateCd = reader.GetDefaultableString(stateCdCol); 
                    xset.ZIPCd = reader.GetDefaultableString(zIPCdCol); 
                    xset.County = reader.GetDefaultableString(countyCol); 
                    xset.Country = reader.GetDefaultableString(countryCol); 
                    // Addr3 and Addr4 come after Country in the SELECT list, but because reads go
                    // by ordinal, the order of these assignments does not matter.
                    xset.Addr3 = reader.GetDefaultableString(addr3Col); 
                    xset.Addr4 = reader.GetDefaultableString(addr4Col); 
                    xset.TaxCd = reader.GetDefaultableString(taxCdCol); 
                    xset.CountyTownCd = reader.GetDefaultableString(countyTownCdCol); 
                    results.Add(xset);
                }
            }

            return results;
        }
    }
}
