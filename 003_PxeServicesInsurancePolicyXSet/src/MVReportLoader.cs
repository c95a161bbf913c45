/*
 * Reads the XSETMVReport rows that belong to one XSet header and turns each one into an
 * MVReportRow inside an XSetTable. The Load override builds one parameterized query and looks up
 * each column position once. It then copies each record into a new row, field by field, and
 * returns the filled table as its base type XSetTableBase.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class MVReportLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			// The table is created before the query runs, so a header with no matching rows gives
			// back an empty table, not null.
			XSetTable<MVReportRow> result = new XSetTable<MVReportRow>();

			// The select list and the GetOrdinal names below must stay in step, because GetOrdinal
			// throws when a name is missing, even before any row is read.
			SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, GrpUseCd, VendorStatusCd, DrvName, DrvLicenseNo, StateCd, DrvSSN, DrvSexCd, BirthDt, MVRTcd, MVRPurposeCd, MVRProviderKey, RptDt, Turnaround
                FROM XSETMVReport
                WHERE XSETHeaderID = @XSETHeaderID");
			// The header ID is bound as an Int parameter rather than spliced into the SQL text.
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalParentXSETID = reader.GetOrdinal("ParentXSETID");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				int ordinalGrpUseCd = reader.GetOrdinal("GrpUseCd");
				int ordinalVendorStatusCd = reader.GetOrdinal("VendorStatusCd");
				int ordinalDrvName = reader.GetOrdinal("DrvName");
				int ordinalDrvLicenseNo = reader.GetOrdinal("DrvLicenseNo");
				int ordinalStateCd = reader.GetOrdinal("StateCd");
				int ordinalDrvSSN = reader.GetOrdinal("DrvSSN");
				int ordinalDrvSexCd = reader.GetOrdinal("DrvSexCd");
				int ordinalBirthDt = reader.GetOrdinal("BirthDt");
				int ordinalMVRTcd = reader.GetOrdinal("MVRTcd");
				int ordinalMVRPurposeCd = reader.GetOrdinal("MVRPurposeCd");
				int ordinalMVRProviderKey = reader.GetOrdinal("MVRProviderKey");
				int ordinalRptDt = reader.GetOrdinal("RptDt");
				int ordinalTurnaround = reader.GetOrdinal("Turnaround");

				// The query has no ORDER BY, so rows arrive in whatever order the server returns
				// them, and result keeps that order.
				while(reader.Read())
				{
					MVReportRow row = new MVReportRow();

					// XSetID is the only column read with plain GetInt32, so a NULL in it makes
					// the load throw.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.ParentXSETID = reader.GetNullableInt32( ordinalParentXSETID );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					row.GrpUseCd = reader.GetDefaultableString( ordinalGrpUseCd );
					row.VendorStatusCd = reader.GetDefaultableString( ordinalVendorStatusCd );
					row.DrvName = reader.GetDefaultableString( ordinalDrvName );
					row.DrvLicenseNo = reader.GetDefaultableString( ordinalDrvLicenseNo );
					row.StateCd = reader.GetDefaultableString( ordinalStateCd );
					// DrvSSN is read as a nullable decimal, so the row property must be a nullable
					// decimal for this assignment to compile.
					row.DrvSSN = reader.GetNullableDecimal( ordinalDrvSSN );
					row.DrvSexCd = reader.GetDefaultableString( ordinalDrvSexCd );
					row.BirthDt = reader.GetNullableDateTime( ordinalBirthDt );
					row.MVRTcd = reader.GetDefaultableString( ordinalMVRTcd );
					row.MVRPurposeCd = reader.GetDefaultableString( ordinalMVRPurposeCd );
					row.MVRProviderKey = reader.GetDefaultableString( ordinalMVRProviderKey );
					row.RptDt = reader.GetNullableDateTime( ordinalRptDt );
					row.Turnaround = reader.GetDefaultableString( ordinalTurnaround );

					result.Add(row);
				}
			}

			return result;
		}
	}
}
