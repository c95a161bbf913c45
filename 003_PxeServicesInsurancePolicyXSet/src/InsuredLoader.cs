/*
 * Loads the XSETInsured rows of one XSet header into an XSetTable<InsuredRow>. Load executes a
 * single parameterised SELECT through the CDatabase and resolves the twelve column ordinals once.
 * It then copies each reader row into a new InsuredRow, reading ids, keys, codes, counts and two
 * dates through the helper that matches each column type. The reader is closed when the using
 * block ends, and a header without insured rows yields an empty table.
 */
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class InsuredLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<InsuredRow> xsetTable = new XSetTable<InsuredRow>();

            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, InsTcd, CompanyKey, AgencyKey, YrsKnownByAgent, AgentKnownSinceDt, NumMembers, SignatureInd, SignatureDt, RaceOrigin
                FROM XSETInsured
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int refXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int insTcdOrdinal = reader.GetOrdinal("InsTcd");
                int companyKeyOrdinal = reader.GetOrdinal("CompanyKey");
                int agencyKeyOrdinal = reader.GetOrdinal("AgencyKey");
                int yrsKnownByAgentOrdinal = reader.GetOrdinal("YrsKnownByAgent");
                int agentKnownSinceDtOrdinal = reader.GetOrdinal("AgentKnownSinceDt");
                int numMembersOrdinal = reader.GetOrdinal("NumMembers");
                int signatureIndOrdinal = reader.GetOrdinal("SignatureInd");
                int signatureDtOrdinal = reader.GetOrdinal("SignatureDt");
                int raceOriginOrdinal = reader.GetOrdinal("RaceOrigin");

                while (reader.Read())
                {
                    InsuredRow row = new InsuredRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(refXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.InsTcd = reader.GetDefaultableString(insTcdOrdinal);
                    row.CompanyKey = reader.GetDefaultableString(companyKeyOrdinal);
                    // AgencyKey goes through the string helper in this loader, while the glass
                    // sign loader reads its AgencyKey as an int, so the helper chosen has to
                    // follow each table's column type.
                    row.AgencyKey = reader.GetDefaultableString(agencyKeyOrdinal);
                    // YrsKnownByAgent is read as a byte, so its values fall between 0 and 255.
                    row.YrsKnownByAgent = reader.GetNullableByte(yrsKnownByAgentOrdinal);
                    row.AgentKnownSinceDt = reader.GetNullableDateTime(agentKnownSinceDtOrdinal);
                    row.NumMembers = reader.GetNullableInt32(numMembersOrdinal);
                    row.SignatureInd = reader.GetDefaultableString(signatureIndOrdinal);
                    // SignatureDt is read independently of SignatureInd; Load does not check that
                    // the two agree.
                    row.SignatureDt = reader.GetNullableDateTime(signatureDtOrdinal);
                    row.RaceOrigin = reader.GetDefaultableString(raceOriginOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
