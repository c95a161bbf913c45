/*
 * Reads every XSETOtherOrPriorPolicy record for one XSET header and returns them as an XSetTable
 * of OtherOrPriorPolicyRow. Load builds a parameterized query and hands it to
 * CDatabase.ExecuteReader. It then resolves each column's ordinal once, copies every result row
 * into a new row object and appends that object to the table. Nothing is kept between calls, so
 * each call queries afresh, and a header with no records yields an empty table, not null.
 */
using PxeServices;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
	public class OtherOrPriorPolicyLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			XSetTable<OtherOrPriorPolicyRow> table = new XSetTable<OtherOrPriorPolicyRow>();

			// The SELECT list and the names passed to GetOrdinal below must stay in step, since a
			// column missing from this list makes GetOrdinal throw before any row is read. The
			// query has no ORDER BY, so rows arrive in whatever order the server returns them.
			string sqlQuery = @"SELECT XSetID, ParentXSETID, LinkInd, PolicyType, PolicyTcd, PolicyNo, NAICCd, CompanyName, LOBCd, LOBSubCd, CompanyProdCd, DiscCd, OriginalInceptionDt, EffDt, ExpDt, CurRetroDt, PolicyTerminatedCd, PolicyTransferInd, YrsWPInsurer, TotalCovAmt, ModFactor, LimitAmt, AssignedRiskInd, CurTermAmt, PolicyYr
                FROM XSETOtherOrPriorPolicy
                WHERE XSETHeaderID = @XSETHeaderID";

			var cmd = new System.Data.SqlClient.SqlCommand(sqlQuery);

			// The header ID is bound as a typed Int parameter rather than spliced into the SQL
			// text, so the query text is identical for every header.
			var param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			param.Value = xsetHeaderID;

			using (System.Data.IDataReader rawReader = database.ExecuteReader(cmd))
			{
				// All 25 ordinals are looked up once here, so the loop below indexes columns by
				// position instead of searching by name on every row.
				int ord_XSETID = rawReader.GetOrdinal("XSetID");
				int ord_ParentXSETID = rawReader.GetOrdinal("ParentXSETID");
				int ord_LinkInd = rawReader.GetOrdinal("LinkInd");
				int ord_PolicyType = rawReader.GetOrdinal("PolicyType");
				int ord_PolicyTcd = rawReader.GetOrdinal("PolicyTcd");
				int ord_PolicyNo = rawReader.GetOrdinal("PolicyNo");
				int ord_NAICCd = rawReader.GetOrdinal("NAICCd");
				int ord_CompanyName = rawReader.GetOrdinal("CompanyName");
				int ord_LOBCd = rawReader.GetOrdinal("LOBCd");
				int ord_LOBSubCd = rawReader.GetOrdinal("LOBSubCd");
				int ord_CompanyProdCd = rawReader.GetOrdinal("CompanyProdCd");
				int ord_DiscCd = rawReader.GetOrdinal("DiscCd");
				int ord_OriginalInceptionDt = rawReader.GetOrdinal("OriginalInceptionDt");
				int ord_EffDt = rawReader.GetOrdinal("EffDt");
				int ord_ExpDt = rawReader.GetOrdinal("ExpDt");
				int ord_CurRetroDt = rawReader.GetOrdinal("CurRetroDt");
				int ord_PolicyTerminatedCd = rawReader.GetOrdinal("PolicyTerminatedCd");
				int ord_PolicyTransferInd = rawReader.GetOrdinal("PolicyTransferInd");
				int ord_YrsWPInsurer = rawReader.GetOrdinal("YrsWPInsurer");
				int ord_TotalCovAmt = rawReader.GetOrdinal("TotalCovAmt");
				int ord_ModFactor = rawReader.GetOrdinal("ModFactor");
				int ord_LimitAmt = rawReader.GetOrdinal("LimitAmt");
				int ord_AssignedRiskInd = rawReader.GetOrdinal("AssignedRiskInd");
				int ord_CurTermAmt = rawReader.GetOrdinal("CurTermAmt");
				int ord_PolicyYr = rawReader.GetOrdinal("PolicyYr");
				while (rawReader.Read())
				{
					OtherOrPriorPolicyRow row = new OtherOrPriorPolicyRow();
					// XSetID alone is read with plain GetInt32; every other column goes through a
					// Nullable or Defaultable getter.
					row.XSetID = rawReader.GetInt32(ord_XSETID);
					row.ParentXSETID = rawReader.GetNullableInt32(ord_ParentXSETID);
					row.LinkInd = rawReader.GetNullableInt32(ord_LinkInd);
					row.PolicyType = rawReader.GetDefaultableString(ord_PolicyType);
					row.PolicyTcd = rawReader.GetDefaultableString(ord_PolicyTcd);
					row.PolicyNo = rawReader.GetDefaultableString(ord_PolicyNo);
					row.NAICCd = rawReader.GetDefaultableString(ord_NAICCd);
					row.CompanyName = rawReader.GetDefaultableString(ord_CompanyName);
					row.LOBCd = rawReader.GetDefaultableString(ord_LOBCd);
					row.LOBSubCd = rawReader.GetDefaultableString(ord_LOBSubCd);
					row.CompanyProdCd = rawReader.GetDefaultableString(ord_CompanyProdCd);
					row.DiscCd = rawReader.GetDefaultableString(ord_DiscCd);
					row.OriginalInceptionDt = rawReader.GetNullableDateTime(ord_OriginalInceptionDt);
					row.EffDt = rawReader.GetNullableDateTime(ord_EffDt);
					row.ExpDt = rawReader.GetNullableDateTime(ord_ExpDt);
					row.CurRetroDt = rawReader.GetNullableDateTime(ord_CurRetroDt);
					row.PolicyTerminatedCd = rawReader.GetDefaultableString(ord_PolicyTerminatedCd);
					row.PolicyTransferInd = rawReader.GetDefaultableString(ord_PolicyTransferInd);
					// YrsWPInsurer and PolicyYr use the Int16 getter, so a change to either
					// column's database type needs a matching getter here.
					row.YrsWPInsurer = rawReader.GetNullableInt16(ord_YrsWPInsurer);
					row.TotalCovAmt = rawReader.GetNullableDecimal(ord_TotalCovAmt);
					row.ModFactor = rawReader.GetNullableDecimal(ord_ModFactor);
					row.LimitAmt = rawReader.GetNullableDecimal(ord_LimitAmt);
					row.AssignedRiskInd = rawReader.GetDefaultableString(ord_AssignedRiskInd);
					row.CurTermAmt = rawReader.GetNullableDecimal(ord_CurTermAmt);
					row.PolicyYr = rawReader.GetNullableInt16(ord_PolicyYr);
					table.Add(row);
				}
			}

			return table;
		}
	}
}
