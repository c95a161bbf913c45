/*
 * Reads the XSETAutoLossInfo rows for one XSet header into an XSetTable of AutoLossInfoRow and
 * returns it as XSetTableBase through the XSetTableLoaderBase override. Load runs a
 * header-filtered query through the supplied CDatabase and resolves column positions once. It then
 * copies each record field by field into a new row object and appends the row. The table exists
 * only inside this call.
 */
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class AutoLossInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<AutoLossInfoRow> xsetTable = new XSetTable<AutoLossInfoRow>();

            // This table links to related data through RefXSETID, where several sibling tables use
            // ParentXSETID. The filter on XSETHeaderID limits the result to the rows of the one
            // header being loaded.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, FixedId, CompanyVehNo, AgencyVehNo, Make, Model, ModelYr, VehBodyTcd, VIN, LicensePlateNo, RegStateCd, Length, WhereSeenDesc, WhenSeenDesc, OtherInsInd, OtherInsDesc, UsePermissionInd, DriverOwnerInd, DamageDesc, EstmAmt
                FROM XSETAutoLossInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            // The name of this Int parameter has to match @XSETHeaderID in the query text.
            SqlParameter headerParm = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            headerParm.Value = xsetHeaderID;

            // Disposing the reader through using frees it even if mapping a record throws.
            using (System.Data.IDataReader dr = database.ExecuteReader(cmd))
            {
                // Looking up the ordinals before the loop means a renamed or missing column fails
                // once, up front, and the name lookup is not repeated for each row.
                int colXSetID = dr.GetOrdinal("XSetID");
                int colRefXSETID = dr.GetOrdinal("RefXSETID");
                int colLinkInd = dr.GetOrdinal("LinkInd");
                int colFixedId = dr.GetOrdinal("FixedId");
                int colCompanyVehNo = dr.GetOrdinal("CompanyVehNo");
                int colAgencyVehNo = dr.GetOrdinal("AgencyVehNo");
                int colMake = dr.GetOrdinal("Make");
                int colModel = dr.GetOrdinal("Model");
                int colModelYr = dr.GetOrdinal("ModelYr");
                int colVehBodyTcd = dr.GetOrdinal("VehBodyTcd");
                int colVIN = dr.GetOrdinal("VIN");
                int colLicensePlateNo = dr.GetOrdinal("LicensePlateNo");
                int colRegStateCd = dr.GetOrdinal("RegStateCd");
                int colLength = dr.GetOrdinal("Length");
                int colWhereSeenDesc = dr.GetOrdinal("WhereSeenDesc");
                int colWhenSeenDesc = dr.GetOrdinal("WhenSeenDesc");
                int colOtherInsInd = dr.GetOrdinal("OtherInsInd");
                int colOtherInsDesc = dr.GetOrdinal("OtherInsDesc");
                int colUsePermissionInd = dr.GetOrdinal("UsePermissionInd");
                int colDriverOwnerInd = dr.GetOrdinal("DriverOwnerInd");
                int colDamageDesc = dr.GetOrdinal("DamageDesc");
                int colEstmAmt = dr.GetOrdinal("EstmAmt");

                while (dr.Read())
                {
                    AutoLossInfoRow row = new AutoLossInfoRow();
                    // XSetID is the only column read without a nullable or defaultable helper, so
                    // every row must supply it.
                    row.XSetID = dr.GetInt32(colXSetID);
                    row.RefXSETID = dr.GetNullableInt32(colRefXSETID);
                    row.LinkInd = dr.GetNullableInt32(colLinkInd);
                    row.FixedId = dr.GetDefaultableString(colFixedId);
                    // CompanyVehNo and AgencyVehNo are read as integers, while FixedId and VIN are
                    // kept as strings.
                    row.CompanyVehNo = dr.GetNullableInt32(colCompanyVehNo);
                    row.AgencyVehNo = dr.GetNullableInt32(colAgencyVehNo);
                    row.Make = dr.GetDefaultableString(colMake);
                    row.Model = dr.GetDefaultableString(colModel);
                    row.ModelYr = dr.GetNullableInt32(colModelYr);
                    row.VehBodyTcd = dr.GetDefaultableString(colVehBodyTcd);
                    row.VIN = dr.GetDefaultableString(colVIN);
                    row.LicensePlateNo = dr.GetDefaultableString(colLicensePlateNo);
                    row.RegStateCd = dr.GetDefaultableString(colRegStateCd);
                    row.Length = dr.GetNullableInt32(colLength);
                    row.WhereSeenDesc = dr.GetDefaultableString(colWhereSeenDesc);
                    row.WhenSeenDesc = dr.GetDefaultableString(colWhenSeenDesc);
                    row.OtherInsInd = dr.GetDefaultableString(colOtherInsInd);
                    row.OtherInsDesc = dr.GetDefaultableString(colOtherInsDesc);
                    row.UsePermissionInd = dr.GetDefaultableString(colUsePermissionInd);
                    row.DriverOwnerInd = dr.GetDefaultableString(colDriverOwnerInd);
                    row.DamageDesc = dr.GetDefaultableString(colDamageDesc);
                    // EstmAmt is the only decimal column in this table. Every other non-ID value
                    // is an integer or a string.
                    row.EstmAmt = dr.GetNullableDecimal(colEstmAmt);
                    xsetTable.Add(row);
                }
            }

            // A header that has no matching rows produces an empty table.
            return xsetTable;

        }
    }
}
