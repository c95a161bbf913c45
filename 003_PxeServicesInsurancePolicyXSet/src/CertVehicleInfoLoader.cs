/*
 * Loads the XSETCertVehicleInfo records for one XSET header into a CertVehicleInfoRow table. Load
 * runs a ten-column query by header ID and resolves column positions once. It then maps each
 * record, reading vehicle numbers and model year as integers and make, model, body code and VIN as
 * strings.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CertVehicleInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CertVehicleInfoRow> certVehicleInfoRow = new XSetTable<CertVehicleInfoRow>();

            // Ten columns are selected, and each one must have a matching GetOrdinal lookup and
            // row assignment below.
            SqlCommand cmd = new SqlCommand(
                @"SELECT XSetID, RefXSETID, LinkInd, CompanyVehNo, AgencyVehNo, Make, Model, ModelYr, VehBodyTcd, VIN
                FROM XSETCertVehicleInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter p;
            // The header ID is a typed Int parameter, so only that header's vehicles come back.
            p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int); p.Value = xsetHeaderID;

            using (IDataReader dr = database.ExecuteReader(cmd))
            {
                // Positions run in select-list order, from XSetID at 0 to VIN at 9.
                int
                    XSetIDOrd = dr.GetOrdinal("XSetID"),
                    RefXSETIDOrd =dr.GetOrdinal("RefXSETID"),
                    LinkIndOrd =dr.GetOrdinal("LinkInd"),
                    CompanyVehNoOrd =dr.GetOrdinal("CompanyVehNo"),
                    AgencyVehNoOrd =dr.GetOrdinal("AgencyVehNo"),
                    MakeOrd = dr.GetOrdinal("Make"),
                    ModelOrd = dr.GetOrdinal("Model"),
                    ModelYrOrd =dr.GetOrdinal("ModelYr"),
                    VehBodyTcdOrd =dr.GetOrdinal("VehBodyTcd"),
                    VINOrd =dr.GetOrdinal("VIN");
                while(dr.Read())
                {
                    CertVehicleInfoRow r = new CertVehicleInfoRow();
                    r.XSetID = dr.GetInt32(XSetIDOrd);
                    r.RefXSETID = dr.GetNullableInt32(RefXSETIDOrd);
                    r.LinkInd = dr.GetNullableInt32(LinkIndOrd);
                    // CompanyVehNo, AgencyVehNo and ModelYr use the integer helper, so they must
                    // hold numeric data in the database.
                    r.CompanyVehNo = dr.GetNullableInt32(CompanyVehNoOrd);
                    r.AgencyVehNo = dr.GetNullableInt32(AgencyVehNoOrd);
                    r.Make = dr.GetDefaultableString(MakeOrd);
                    r.Model = dr.GetDefaultableString(ModelOrd);
                    r.ModelYr = dr.GetNullableInt32(ModelYrOrd);
                    r.VehBodyTcd = dr.GetDefaultableString(VehBodyTcdOrd);
                    r.VIN = dr.GetDefaultableString(VINOrd);
                    certVehicleInfoRow.Add(r);
                }
            }
            // If no records match, an empty table is returned.
            return certVehicleInfoRow;
        }
    }
}
