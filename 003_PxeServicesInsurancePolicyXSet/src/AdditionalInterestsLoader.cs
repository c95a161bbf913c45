/*
 * Loads the XSETAdditionalInterests rows for one XSet header, four columns each, into an XSetTable
 * of AdditionalInterestsRow objects. It uses the same parameterised query, one-time ordinal lookup
 * and per-row copy as the other table loaders.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class AdditionalInterestsLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var results = new XSetTable<AdditionalInterestsRow>();

            const string sql = 
                @"SELECT XSetID, RefXSETID, LinkInd, PkgRefXSETId
                FROM XSETAdditionalInterests
                WHERE XSETHeaderID = @XSETHeaderID";
            var cmd = new SqlCommand(sql);
            SqlParameter headerIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIDParam.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDCol = reader.GetOrdinal("XSetID"); 
                // This table selects RefXSETID and has no parent ID column.
                int refXSETIDCol = reader.GetOrdinal("RefXSETID"); 
                int linkIndCol = reader.GetOrdinal("LinkInd"); 
                int pkgRefXSETIdCol = reader.GetOrdinal("PkgRefXSETId"); 
                while (reader.Read())
                {
                    var xset = new AdditionalInterestsRow();
                    // Only XSetID must be non-NULL, since GetInt32 throws on NULL; the other three
                    // columns are read as nullable ints.
                    xset.XSetID = reader.GetInt32(xsetIDCol); 
                    xset.RefXSETID = reader.GetNullableInt32(refXSETIDCol); 
                    xset.LinkInd = reader.GetNullableInt32(linkIndCol); 
                    xset.PkgRefXSETId = reader.GetNullableInt32(pkgRefXSETIdCol); 
                    results.Add(xset);
                }
            }

            return results;
        }
    }
}
