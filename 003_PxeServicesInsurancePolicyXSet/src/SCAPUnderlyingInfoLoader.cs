/*
 * Reads the XSETSCAPUnderlyingInfo records for one XSET header into an XSetTable of
 * SCAPUnderlyingInfoRow. Load binds the header id, runs the query through the supplied CDatabase
 * and looks up the ten ordinals once. It then builds one row per record, appending each in reader
 * order. No matches leaves the returned table empty.
 */
using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class SCAPUnderlyingInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<SCAPUnderlyingInfoRow> xsetSCAPUnderlyingInfo
                = new XSetTable<SCAPUnderlyingInfoRow>();
            // LinkInd precedes RefXSETID in this list. That order does not matter to the reads,
            // because ordinals are looked up by name.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, LinkInd, RefXSETID, PKGRefXSETID, CovTcd, CompanyName, PolicyNo, GLPolicyTcd, PolicyEffDt, PolicyExpDt
                FROM XSETSCAPUnderlyingInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIDParameter = command.Parameters.Add(
                "@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParameter.Value = xsetHeaderID;

            using (System.Data.IDataReader dataReader = database.ExecuteReader(command))
            {
                // GetOrdinal throws here, before any row is read, if a listed name is missing from
                // the result set.
                int ordinalXSETID = dataReader.GetOrdinal("XSetID");
                int ordinalLinkInd = dataReader.GetOrdinal("LinkInd");
                int ordinalRefXSETID = dataReader.GetOrdinal("RefXSETID");
                int ordinalPKGRefXSETID = dataReader.GetOrdinal("PKGRefXSETID");
                int ordinalCovTcd = dataReader.GetOrdinal("CovTcd");
                int ordinalCompanyName = dataReader.GetOrdinal("CompanyName");
                int ordinalPolicyNo = dataReader.GetOrdinal("PolicyNo");
                int ordinalGLPolicyTcd = dataReader.GetOrdinal("GLPolicyTcd");
                int ordinalPolicyEffDt = dataReader.GetOrdinal("PolicyEffDt");
                int ordinalPolicyExpDt = dataReader.GetOrdinal("PolicyExpDt");

                while (dataReader.Read())
                {
                    SCAPUnderlyingInfoRow xsetSCAPUnderlyingInfoRow = new SCAPUnderlyingInfoRow();
                    // Only XSetID is read with GetInt32, so a NULL there aborts the load. The
                    // other id columns go through GetNullableInt32.
                    xsetSCAPUnderlyingInfoRow.XSetID = dataReader.GetInt32(ordinalXSETID);
                    xsetSCAPUnderlyingInfoRow.LinkInd = dataReader.GetNullableInt32(ordinalLinkInd);
                    xsetSCAPUnderlyingInfoRow.RefXSETID = dataReader.GetNullableInt32(ordinalRefXSETID);
                    xsetSCAPUnderlyingInfoRow.PKGRefXSETID = dataReader.GetNullableInt32(ordinalPKGRefXSETID);
                    xsetSCAPUnderlyingInfoRow.CovTcd = dataReader.GetDefaultableString(ordinalCovTcd);
                    xsetSCAPUnderlyingInfoRow.CompanyName = dataReader.GetDefaultableString(ordinalCompanyName);
                    xsetSCAPUnderlyingInfoRow.PolicyNo = dataReader.GetDefaultableString(ordinalPolicyNo);
                    xsetSCAPUnderlyingInfoRow.GLPolicyTcd = dataReader.GetDefaultableString(ordinalGLPolicyTcd);
                    // The policy effective and expiry dates are read independently as nullable
                    // DateTime values. Nothing here checks how the two dates relate to each other.
                    xsetSCAPUnderlyingInfoRow.PolicyEffDt = dataReader.GetNullableDateTime(ordinalPolicyEffDt);
                    xsetSCAPUnderlyingInfoRow.PolicyExpDt = dataReader.GetNullableDateTime(ordinalPolicyExpDt);

                    // A row is appended only after every field has been assigned.
                    xsetSCAPUnderlyingInfo.Add(xsetSCAPUnderlyingInfoRow);
                }
            }

            return xsetSCAPUnderlyingInfo;
        }
    }
}
