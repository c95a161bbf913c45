/*
 * Loads the XSETAllLocUnitAtRisk rows for one XSet header into an XSetTable of AllLocUnitAtRiskRow
 * objects. It runs a header-parameterised query through the supplied CDatabase and copies each
 * reader row into a new row object by cached column ordinal.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class AllLocUnitAtRiskLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var results = new XSetTable<AllLocUnitAtRiskRow>();

            const string sql = 
                @"SELECT XSetID, RefXSETID, LinkInd, UnitAtRiskTCd, CompanyDrvNo, PrevLocNo
                FROM XSETAllLocUnitAtRisk
                WHERE XSETHeaderID = @XSETHeaderID";
            var cmd = new SqlCommand(sql);
            SqlParameter headerIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIDParam.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Ordinals are resolved once from the result schema and reused for every row.
                int xsetIDCol = reader.GetOrdinal("XSetID"); 
                int refXSETIDCol = reader.GetOrdinal("RefXSETID"); 
                int linkIndCol = reader.GetOrdinal("LinkInd"); 
                int unitAtRiskTCdCol = reader.GetOrdinal("UnitAtRiskTCd"); 
                int companyDrvNoCol = reader.GetOrdinal("CompanyDrvNo"); 
                int prevLocNoCol = reader.GetOrdinal("PrevLocNo"); 
                while (reader.Read())
                {
                    var xset = new AllLocUnitAtRiskRow();
                    // A NULL XSetID makes GetInt32 throw; the remaining columns accept NULL
                    // through their helpers.
                    xset.XSetID = reader.GetInt32(xsetIDCol); 
                    xset.RefXSETID = reader.GetNullableInt32(refXSETIDCol); 
                    xset.LinkInd = reader.GetNullableInt32(linkIndCol); 
                    xset.UnitAtRiskTCd = reader.GetDefaultableString(unitAtRiskTCdCol); 
                    // CompanyDrvNo and PrevLocNo are read as nullable 16-bit integers, unlike the
                    // 32-bit RefXSETID and LinkInd.
                    xset.CompanyDrvNo = reader.GetNullableInt16(companyDrvNoCol); 
                    xset.PrevLocNo = reader.GetNullableInt16(prevLocNoCol); 
                    results.Add(xset);
                }
            }

            return results;
        }
    }
}
