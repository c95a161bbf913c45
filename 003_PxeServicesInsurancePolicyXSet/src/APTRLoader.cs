/*
 * Loads the XSETAPTR rows for one XSet header into an XSetTable of APTRRow objects. A
 * parameterised query runs through the given CDatabase, column ordinals are resolved once, and
 * each reader row becomes one APTRRow added in reader order. Unlike the sibling loaders, this one
 * reads the parent ID with an explicit IsDBNull check instead of a nullable helper.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class APTRLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var results = new XSetTable<APTRRow>();

            const string sql = 
                @"SELECT XSetID, ParentXSETID, LinkInd, MailingCounty, InsuredAge, OtherAInfo, CovBound, SignDt, ProducerSign
                FROM XSETAPTR
                WHERE XSETHeaderID = @XSETHeaderID";
            var cmd = new SqlCommand(sql);
            SqlParameter headerIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIDParam.Value = xsetHeaderID;

            // The using block disposes the reader even if a read or cast throws; in that case the
            // partly filled table is never returned.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDCol = reader.GetOrdinal("XSetID"); 
                int parentXSETIDCol = reader.GetOrdinal("ParentXSETID"); 
                int linkIndCol = reader.GetOrdinal("LinkInd"); 
                int mailingCountyCol = reader.GetOrdinal("MailingCounty"); 
                int insuredAgeCol = reader.GetOrdinal("InsuredAge"); 
                int otherAInfoCol = reader.GetOrdinal("OtherAInfo"); 
                int covBoundCol = reader.GetOrdinal("CovBound"); 
                int signDtCol = reader.GetOrdinal("SignDt"); 
                int producerSignCol = reader.GetOrdinal("ProducerSign"); 
                while (reader.Read())
                {
                    var xset = new APTRRow();
                    // XSetID has no NULL guard, so every row must carry one; the parent ID below
                    // is tested with IsDBNull first because GetInt32 throws on a NULL value.
                    xset.XSetID = reader.GetInt32(xsetIDCol); 
                    // A NULL parent is allowed and leaves ParentXSETID at its default.
                    if (!reader.IsDBNull(parentXSETIDCol))
                        xset.ParentXSETID = reader.GetInt32(parentXSETIDCol); 
                    xset.LinkInd = reader.GetNullableInt32(linkIndCol); 
                    xset.MailingCounty = reader.GetDefaultableString(mailingCountyCol); 
                    xset.InsuredAge = reader.GetNullableInt32(insuredAgeCol); 
                    xset.OtherAInfo = reader.GetDefaultableString(otherAInfoCol); 
                    xset.CovBound = reader.GetDefaultableString(covBoundCol); 
                    xset.SignDt = reader.GetNullableDateTime(signDtCol); 
                    xset.ProducerSign = reader.GetDefaultableString(producerSignCol); 
                    results.Add(xset);
                }
            }

            return results;
        }
    }
}
