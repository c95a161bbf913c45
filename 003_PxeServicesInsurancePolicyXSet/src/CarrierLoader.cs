/*
 * Loads the XSETCarrier records for one XSET header into a CarrierRow table, using the same query,
 * position-lookup and read-loop pattern as the other loaders here.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CarrierLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CarrierRow> carrierRow = new XSetTable<CarrierRow>();
            SqlCommand cmd = new SqlCommand(
                @"SELECT XSetID, RefXSETID, LinkInd, CarrierId, NAICCd
                FROM XSETCarrier
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter p;
            // The header ID travels as an Int parameter, so one call returns only that header's
            // carriers.
            p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int); p.Value = xsetHeaderID;
                using (IDataReader dr = database.ExecuteReader(cmd))
                {
                    // Positions follow the select list: XSetID is 0, RefXSETID 1, LinkInd 2,
                    // CarrierId 3 and NAICCd 4. Reordering the SELECT changes these numbers
                    // without any code change.
                    int
                        XSetIDOrd =dr.GetOrdinal("XSetID"),
                        RefXSETIDOrd = dr.GetOrdinal("RefXSETID"),
                        LinkIndOrd = dr.GetOrdinal("LinkInd"),
                        CarrierIdOrd =dr.GetOrdinal("CarrierId"),
                        NAICCdOrd =dr.GetOrdinal("NAICCd");
                    while(dr.Read())
                    {
                        CarrierRow r = new CarrierRow();
                        r.XSetID = dr.GetInt32(XSetIDOrd);
                        r.RefXSETID = dr.GetNullableInt32(RefXSETIDOrd);
                        r.LinkInd = dr.GetNullableInt32(LinkIndOrd);
                        r.CarrierId = dr.GetDefaultableString(CarrierIdOrd);
                        r.NAICCd = dr.GetDefaultableString(NAICCdOrd);
                        carrierRow.Add(r);
                    }
                }
                // The using block has already disposed of the reader here. An empty result gives
                // an empty table.
                return carrierRow;
        }
    }
}
