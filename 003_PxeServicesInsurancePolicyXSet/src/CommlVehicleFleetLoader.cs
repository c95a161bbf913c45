/*
 * Loads all XSETCommlVehicleFleet rows for one XSet header into a typed table. Load runs a single
 * parameterized SELECT through the given CDatabase and looks up every column ordinal once. It then
 * builds a CommlVehicleFleetRow for each record and appends it. The filled table is returned once
 * the reader is closed.
 */
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlVehicleFleetLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommlVehicleFleetRow> result = new XSetTable<CommlVehicleFleetRow>();
            // Each column in this list must also appear in the GetOrdinal calls and the row
            // assignments below; the three are matched by name, not by position.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, LinkInd, RefXSETID, PKGRefXSETID, NumVehOwned, NumVehIntermediateRadius, NumVehLocalRadius, NumVehLongDistRadius, NumVehLongTermLeased, NumVehNonOwned, NumVehTripLeased, PropertyHauledDesc, RadiusUse, TerritoryCd, VehTcd, OtherVehDesc
                FROM XSETCommlVehicleFleet
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameterXSETHeaderID.Value = xsetHeaderID;
            // The using block disposes the reader on normal exit and also when an exception
            // escapes the loop.
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                // Resolving ordinals ahead of the loop means each record is read by index; an
                // unknown name fails here before any row is built.
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalRefXSETID = reader.GetOrdinal("RefXSETID");
                int ordinalPKGRefXSETID = reader.GetOrdinal("PKGRefXSETID");
                int ordinalNumVehOwned = reader.GetOrdinal("NumVehOwned");
                int ordinalNumVehIntermediateRadius = reader.GetOrdinal("NumVehIntermediateRadius");
                int ordinalNumVehLocalRadius = reader.GetOrdinal("NumVehLocalRadius");
                int ordinalNumVehLongDistRadius = reader.GetOrdinal("NumVehLongDistRadius");
                int ordinalNumVehLongTermLeased = reader.GetOrdinal("NumVehLongTermLeased");
                int ordinalNumVehNonOwned = reader.GetOrdinal("NumVehNonOwned");
                int ordinalNumVehTripLeased = reader.GetOrdinal("NumVehTripLeased");
                int ordinalPropertyHauledDesc = reader.GetOrdinal("PropertyHauledDesc");
                int ordinalRadiusUse = reader.GetOrdinal("RadiusUse");
                int ordinalTerritoryCd = reader.GetOrdinal("TerritoryCd");
                int ordinalVehTcd = reader.GetOrdinal("VehTcd");
                int ordinalOtherVehDesc = reader.GetOrdinal("OtherVehDesc");
                while(reader.Read())
                {
                    CommlVehicleFleetRow row = new CommlVehicleFleetRow();
                    // XSetID is read with the plain GetInt32, making it the one column in this
                    // loader with no nullable handling.
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    row.LinkInd = reader.GetNullableInt32(ordinalLinkInd);
                    row.RefXSETID = reader.GetNullableInt32(ordinalRefXSETID);
                    row.PKGRefXSETID = reader.GetNullableInt32(ordinalPKGRefXSETID);
                    // The vehicle count columns are copied independently; the loader does not
                    // check that they add up, nor does it compare NumVehOwned with the radius or
                    // leasing counts.
                    row.NumVehOwned = reader.GetNullableInt32(ordinalNumVehOwned);
                    row.NumVehIntermediateRadius = reader.GetNullableInt32(ordinalNumVehIntermediateRadius);
                    row.NumVehLocalRadius = reader.GetNullableInt32(ordinalNumVehLocalRadius);
                    row.NumVehLongDistRadius = reader.GetNullableInt32(ordinalNumVehLongDistRadius);
                    row.NumVehLongTermLeased = reader.GetNullableInt32(ordinalNumVehLongTermLeased);
                    row.NumVehNonOwned = reader.GetNullableInt32(ordinalNumVehNonOwned);
                    row.NumVehTripLeased = reader.GetNullableInt32(ordinalNumVehTripLeased);
                    row.PropertyHauledDesc = reader.GetDefaultableString(ordinalPropertyHauledDesc);
                    // RadiusUse is read as a nullable integer rather than a string code, unlike
                    // TerritoryCd and VehTcd.
                    row.RadiusUse = reader.GetNullableInt32(ordinalRadiusUse);
                    row.TerritoryCd = reader.GetDefaultableString(ordinalTerritoryCd);
                    row.VehTcd = reader.GetDefaultableString(ordinalVehTcd);
                    row.OtherVehDesc = reader.GetDefaultableString(ordinalOtherVehDesc);
                    result.Add(row);
                }
            }
            // An XSet header with no fleet records returns an empty table rather than null.
            return result;
        }
    }
}
