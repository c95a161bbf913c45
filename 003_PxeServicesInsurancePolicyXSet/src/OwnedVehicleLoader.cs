/*
 * Loads the XSETOwnedVehicle records for one XSET header into an XSetTable of OwnedVehicleRow. It
 * follows the same query, ordinal-lookup and row-copy sequence as the other loaders, over five
 * columns. An empty result returns an empty table.
 */
using PxeServices;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
	public class OwnedVehicleLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			XSetTable<OwnedVehicleRow> table = new XSetTable<OwnedVehicleRow>();

			string sqlQuery = @"SELECT XSetID, ParentXSetID, LinkInd, CompanyVehNo, OwnedVehInd
                FROM XSETOwnedVehicle
                WHERE XSETHeaderID = @XSETHeaderID";

			var cmd = new System.Data.SqlClient.SqlCommand(sqlQuery);

			var param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			param.Value = xsetHeaderID;

			using (System.Data.IDataReader rawReader = database.ExecuteReader(cmd))
			{
				int ord_XSETID = rawReader.GetOrdinal("XSetID");
				int ord_ParentXSetID = rawReader.GetOrdinal("ParentXSetID");
				int ord_LinkInd = rawReader.GetOrdinal("LinkInd");
				int ord_CompanyVehNo = rawReader.GetOrdinal("CompanyVehNo");
				int ord_OwnedVehInd = rawReader.GetOrdinal("OwnedVehInd");
				while (rawReader.Read())
				{
					OwnedVehicleRow row = new OwnedVehicleRow();
					// XSetID is the only column read with plain GetInt32; ParentXSetID, LinkInd
					// and CompanyVehNo go through the nullable Int32 getter.
					row.XSetID = rawReader.GetInt32(ord_XSETID);
					row.ParentXSetID = rawReader.GetNullableInt32(ord_ParentXSetID);
					row.LinkInd = rawReader.GetNullableInt32(ord_LinkInd);
					row.CompanyVehNo = rawReader.GetNullableInt32(ord_CompanyVehNo);
					row.OwnedVehInd = rawReader.GetDefaultableString(ord_OwnedVehInd);
					table.Add(row);
				}
			}

			return table;
		}
	}
}
