/*
 * Loads every XSETAdditionalInterest row for one XSet header into an XSetTable of
 * AdditionalInterestRow objects. Load sends a single parameterised SELECT through the given
 * CDatabase and resolves the ordinal of each of the 21 selected columns once. For every row the
 * reader yields, it fills a new row object column by column and appends it. Rows appear in reader
 * order, because the SQL sets no ORDER BY.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class AdditionalInterestLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // An empty table is returned when the header has no rows in this table.
            var results = new XSetTable<AdditionalInterestRow>();

            const string sql = 
                @"SELECT XSetID, ParentXSETID, LinkInd, VRefXSETID, PkgRefXSETID, NodeName, FixedId, InterestIDNo, NatureInterestCd, InterestRank, PayorInd, PolicyFreqCd, PolicyRequiredCd, PolicyRequiredDt, CertFreqCd, CertRequiredCd, CertRequiredDt, BillFreqCd, InformationalBilInd, AcctNo, InterestEndDt
                FROM XSETAdditionalInterest
                WHERE XSETHeaderID = @XSETHeaderID";
            // No connection is attached to the command; database.ExecuteReader is what runs it.
            var cmd = new SqlCommand(sql);
            SqlParameter headerIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIDParam.Value = xsetHeaderID;

            // The reader is disposed at the end of the using block, whether the loop finishes or a
            // column read throws.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Each name passed to GetOrdinal has to match a column in the SELECT list above;
                // renaming one side without the other makes GetOrdinal throw before any row is
                // read.
                int xsetIDCol = reader.GetOrdinal("XSetID"); 
                int parentXSETIDCol = reader.GetOrdinal("ParentXSETID"); 
                int linkIndCol = reader.GetOrdinal("LinkInd"); 
                int vRefXSETIDCol = reader.GetOrdinal("VRefXSETID"); 
                int pkgRefXSETIDCol = reader.GetOrdinal("PkgRefXSETID"); 
                int nodeNameCol = reader.GetOrdinal("NodeName"); 
                int fixedIdCol = reader.GetOrdinal("FixedId"); 
                int interestIDNoCol = reader.GetOrdinal("InterestIDNo"); 
                int natureInterestCdCol = reader.GetOrdinal("NatureInterestCd"); 
                int interestRankCol = reader.GetOrdinal("InterestRank"); 
                int payorIndCol = reader.GetOrdinal("PayorInd"); 
                int policyFreqCdCol = reader.GetOrdinal("PolicyFreqCd"); 
                int policyRequiredCdCol = reader.GetOrdinal("PolicyRequiredCd"); 
                int policyRequiredDtCol = reader.GetOrdinal("PolicyRequiredDt"); 
                int certFreqCdCol = reader.GetOrdinal("CertFreqCd"); 
                int certRequiredCdCol = reader.GetOrdinal("CertRequiredCd"); 
                int certRequiredDtCol = reader.GetOrdinal("CertRequiredDt"); 
                int billFreqCdCol = reader.GetOrdinal("BillFreqCd"); 
                int informationalBilIndCol = reader.GetOrdinal("InformationalBilInd"); 
                int acctNoCol = reader.GetOrdinal("AcctNo"); 
                int interestEndDtCol = reader.GetOrdinal("InterestEndDt"); 
                while (reader.Read())
                {
                    var xset = new AdditionalInterestRow();
                    // XSetID is the only column read without a null-tolerant helper, so a NULL
                    // there stops the load with an exception.
                    xset.XSetID = reader.GetInt32(xsetIDCol); 
                    xset.ParentXSETID = reader.GetNullableInt32(parentXSETIDCol); 
                    xset.LinkInd = reader.GetNullableInt32(linkIndCol); 
                    // VRefXSETID and PkgRefXSETID are read as nullable ints, the same way as
                    // ParentXSETID.
                    xset.VRefXSETID = reader.GetNullableInt32(vRefXSETIDCol); 
                    xset.PkgRefXSETID = reader.GetNullableInt32(pkgRefXSETIDCol); 
                    xset.NodeName = reader.GetDefaultableString(nodeNameCol); 
                    xset.FixedId = reader.GetDefaultableString(fixedIdCol); 
                    xset.InterestIDNo = reader.GetNullableInt32(interestIDNoCol); 
                    xset.NatureInterestCd = reader.GetDefaultableString(natureInterestCdCol); 
                    xset.InterestRank = reader.GetNullableInt32(interestRankCol); 
                    xset.PayorInd = reader.GetDefaultableString(payorIndCol); 
                    xset.PolicyFreqCd = reader.GetDefaultableString(policyFreqCdCol); 
                    xset.PolicyRequiredCd = reader.GetDefaultableString(policyRequiredCdCol); 
                    // The three date columns, PolicyRequiredDt, CertRequiredDt and InterestEndDt,
                    // all go through GetNullableDateTime.
                    xset.PolicyRequiredDt = reader.GetNullableDateTime(policyRequiredDtCol); 
                    xset.CertFreqCd = reader.GetDefaultableString(certFreqCdCol); 
                    xset.CertRequiredCd = reader.GetDefaultableString(certRequiredCdCol); 
                    xset.CertRequiredDt = reader.GetNullableDateTime(certRequiredDtCol); 
                    xset.BillFreqCd = reader.GetDefaultableString(billFreqCdCol); 
                    xset.InformationalBilInd = reader.GetDefaultableString(informationalBilIndCol); 
                    xset.AcctNo = reader.GetDefaultableString(acctNoCol); 
                    xset.InterestEndDt = reader.GetNullableDateTime(interestEndDtCol); 
                    results.Add(xset);
                }
            }

            return results;
        }
    }
}
