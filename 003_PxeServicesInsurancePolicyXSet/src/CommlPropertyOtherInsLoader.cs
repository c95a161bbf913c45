/*
 * Loads the XSETCommlPropertyOtherIns rows for one XSet header into a table of
 * CommlPropertyOtherInsRow objects. Load runs one SELECT through the given CDatabase, resolves
 * each column ordinal once, then creates and appends one row per record in reader order. It
 * returns an empty table when nothing matches. Each row links back through RefXSETID rather than
 * the ParentXSETID column read by the option and rating loaders.
 */
using System.Data;
using PxeServices;

using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlPropertyOtherInsLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommlPropertyOtherInsRow> table = new XSetTable<CommlPropertyOtherInsRow>();
			SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, SubjectInsCd, CovCD, NAICCD, CompanyName, EffDt, ExpDt, TotalCovAmt, ParticipationPct, BasisCd, PolicyNo
                                        FROM XSETCommlPropertyOtherIns
                                        WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            
            // The using block disposes the reader whether the loop completes or a column read
            // throws partway through.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                
                int XSetIDOrdinal = reader.GetOrdinal("XSetID");
                int RefXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                int SubjectInsCdOrdinal = reader.GetOrdinal("SubjectInsCd");
                int CovCDOrdinal = reader.GetOrdinal("CovCD");
                int NAICCDOrdinal = reader.GetOrdinal("NAICCD");
                int CompanyNameOrdinal = reader.GetOrdinal("CompanyName");
                int EffDtOrdinal = reader.GetOrdinal("EffDt");
                int ExpDtOrdinal = reader.GetOrdinal("ExpDt");
                int TotalCovAmtOrdinal = reader.GetOrdinal("TotalCovAmt");
                int ParticipationPctOrdinal = reader.GetOrdinal("ParticipationPct");
                int BasisCdOrdinal = reader.GetOrdinal("BasisCd");
                int PolicyNoOrdinal = reader.GetOrdinal("PolicyNo");

                while (reader.Read())
                {
                    CommlPropertyOtherInsRow row = new CommlPropertyOtherInsRow();

                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(RefXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.SubjectInsCd = reader.GetDefaultableString(SubjectInsCdOrdinal);
                    row.CovCD = reader.GetDefaultableString(CovCDOrdinal);
                    row.NAICCD = reader.GetDefaultableString(NAICCDOrdinal);
                    row.CompanyName = reader.GetDefaultableString(CompanyNameOrdinal);
                    // EffDt and ExpDt are copied independently; no check is made here that one
                    // precedes the other.
                    row.EffDt = reader.GetNullableDateTime(EffDtOrdinal);
                    row.ExpDt = reader.GetNullableDateTime(ExpDtOrdinal);
                    // TotalCovAmt is read as a nullable Int32 rather than a decimal, and
                    // ParticipationPct as a nullable Int16. These two numeric fields therefore
                    // differ in type from the decimal amounts mapped by the property info loader.
                    row.TotalCovAmt = reader.GetNullableInt32(TotalCovAmtOrdinal);
                    row.ParticipationPct = reader.GetNullableInt16(ParticipationPctOrdinal);
                    row.BasisCd = reader.GetDefaultableString(BasisCdOrdinal);
                    row.PolicyNo = reader.GetDefaultableString(PolicyNoOrdinal);

                    table.Add(row);
                }
            }
                        
            // Returned after the reader is closed, the table holds one row per matching record.
            return table;
        }
    }
}
