/*
 * Loads the XSETRecVehicleInfo records of one XSET header into an XSetTable of RecVehicleInfoRow
 * objects. It uses one parameterized query, looks up the ordinals once, and copies and appends one
 * row per record.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class RecVehicleInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<RecVehicleInfoRow> table = new XSetTable<RecVehicleInfoRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, CompanyVehNo, Make, Model, ModelYr, VehBodyTCd
                FROM XSETRecVehicleInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            // The reader is disposed when the using block exits, whether normally or through an
            // exception.
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                int indXSetID = reader.GetOrdinal("XSetID");
                int indRefXSETID = reader.GetOrdinal("RefXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indCompanyVehNo = reader.GetOrdinal("CompanyVehNo");
                int indMake = reader.GetOrdinal("Make");
                int indModel = reader.GetOrdinal("Model");
                int indModelYr = reader.GetOrdinal("ModelYr");
                int indVehBodyTCd = reader.GetOrdinal("VehBodyTCd");

                // When the header has no vehicle rows, the loop never runs.
                while (reader.Read())
                {
                    RecVehicleInfoRow row = new RecVehicleInfoRow();
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.RefXSETID = reader.GetNullableInt32(indRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    // CompanyVehNo and ModelYr use the 16-bit nullable helper, the same one the
                    // schedule loader uses for its counters. The link columns use the 32-bit one.
                    row.CompanyVehNo = reader.GetNullableInt16(indCompanyVehNo);
                    // Make and Model are read as strings with the defaultable helper, as is
                    // VehBodyTCd below.
                    row.Make = reader.GetDefaultableString(indMake);
                    row.Model = reader.GetDefaultableString(indModel);
                    row.ModelYr = reader.GetNullableInt16(indModelYr);
                    row.VehBodyTCd = reader.GetDefaultableString(indVehBodyTCd);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
