/*
 * Loads the XSETPackageInfo records for one XSET header into an XSetTable of PackageInfoRow. Load
 * sends a query filtered by a typed header-ID parameter through CDatabase.ExecuteReader and
 * resolves the fifteen column ordinals once. It then builds one PackageInfoRow per result row and
 * appends it in read order. No matching rows gives an empty table.
 */
using PxeServices;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
	public class PackageInfoLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			XSetTable<PackageInfoRow> table = new XSetTable<PackageInfoRow>();

			// Unlike the policy, vehicle, payment and driver queries, this one selects no parent
			// XSETID column, only XSetID and LinkInd, so PackageInfoRow is filled without a parent
			// reference.
			string sqlQuery = @"SELECT XSetID, LinkInd, Description, LOBCd, LOBSubCd, CurTermAmt, PMACd, NAICCd, EffDt, CompanyProdCd, NetChangeAmt, NominalTermAmt, WrittenAmt, RtDt, GrpId
                FROM XSETPackageInfo
                WHERE XSETHeaderID = @XSETHeaderID";

			var cmd = new System.Data.SqlClient.SqlCommand(sqlQuery);

			var param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			param.Value = xsetHeaderID;

			using (System.Data.IDataReader rawReader = database.ExecuteReader(cmd))
			{
				// Ordinals are resolved before the first Read, so a column name missing from the
				// SELECT list fails the call before any row is built.
				int ord_XSETID = rawReader.GetOrdinal("XSetID");
				int ord_LinkInd = rawReader.GetOrdinal("LinkInd");
				int ord_Description = rawReader.GetOrdinal("Description");
				int ord_LOBCd = rawReader.GetOrdinal("LOBCd");
				int ord_LOBSubCd = rawReader.GetOrdinal("LOBSubCd");
				int ord_CurTermAmt = rawReader.GetOrdinal("CurTermAmt");
				int ord_PMACd = rawReader.GetOrdinal("PMACd");
				int ord_NAICCd = rawReader.GetOrdinal("NAICCd");
				int ord_EffDt = rawReader.GetOrdinal("EffDt");
				int ord_CompanyProdCd = rawReader.GetOrdinal("CompanyProdCd");
				int ord_NetChangeAmt = rawReader.GetOrdinal("NetChangeAmt");
				int ord_NominalTermAmt = rawReader.GetOrdinal("NominalTermAmt");
				int ord_WrittenAmt = rawReader.GetOrdinal("WrittenAmt");
				int ord_RtDt = rawReader.GetOrdinal("RtDt");
				int ord_GrpId = rawReader.GetOrdinal("GrpId");
				while (rawReader.Read())
				{
					PackageInfoRow row = new PackageInfoRow();
					row.XSetID = rawReader.GetInt32(ord_XSETID);
					row.LinkInd = rawReader.GetNullableInt32(ord_LinkInd);
					row.Description = rawReader.GetDefaultableString(ord_Description);
					row.LOBCd = rawReader.GetDefaultableString(ord_LOBCd);
					row.LOBSubCd = rawReader.GetDefaultableString(ord_LOBSubCd);
					// CurTermAmt, NetChangeAmt, NominalTermAmt and WrittenAmt go through the
					// decimal getter. The code columns, Description and GrpId use the defaultable
					// string getter.
					row.CurTermAmt = rawReader.GetNullableDecimal(ord_CurTermAmt);
					row.PMACd = rawReader.GetDefaultableString(ord_PMACd);
					row.NAICCd = rawReader.GetDefaultableString(ord_NAICCd);
					row.EffDt = rawReader.GetNullableDateTime(ord_EffDt);
					row.CompanyProdCd = rawReader.GetDefaultableString(ord_CompanyProdCd);
					row.NetChangeAmt = rawReader.GetNullableDecimal(ord_NetChangeAmt);
					row.NominalTermAmt = rawReader.GetNullableDecimal(ord_NominalTermAmt);
					row.WrittenAmt = rawReader.GetNullableDecimal(ord_WrittenAmt);
					row.RtDt = rawReader.GetNullableDateTime(ord_RtDt);
					row.GrpId = rawReader.GetDefaultableString(ord_GrpId);
					// Rows are appended in reader order; with no ORDER BY in the query, that order
					// is not fixed.
					table.Add(row);
				}
			}

			return table;
		}
	}
}
