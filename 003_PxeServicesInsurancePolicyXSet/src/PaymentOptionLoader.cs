/*
 * Loads the XSETPaymentOption records for one XSET header into an XSetTable of PaymentOptionRow.
 * The header ID is bound as an Int parameter, and CDatabase.ExecuteReader runs the query. The 24
 * column ordinals are resolved once, and the loop copies each result row into a new
 * PaymentOptionRow before adding it. Nothing is cached, so repeated calls query again, and a
 * header with no payment options returns an empty table.
 */
using PxeServices;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
	public class PaymentOptionLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			XSetTable<PaymentOptionRow> table = new XSetTable<PaymentOptionRow>();

			// Each name in this SELECT list is looked up again by GetOrdinal. Renaming or removing
			// a column here without changing the matching lookup makes Load throw before reading
			// any row.
			string sqlQuery = @"SELECT XSetID, ParentXSETID, LinkInd, PymtPlanCd, DayMonthDue, DepositAmt, DownPymtPct, NumPymt, InstallmentFeeAmt, InstallmentPct, CollectedByAgentAmt, MethodPymtCd, NextTermPymtPlanCd, MonthsBetweenPymt, PymtCurrCd, AcctNo, LocNo, RoutingNo, BankName, PayrollFreqCd, CheckNo, PhysicalRecordReq, ExpDt, ChargeDt
                FROM XSETPaymentOption
                WHERE XSETHeaderID = @XSETHeaderID";

			var cmd = new System.Data.SqlClient.SqlCommand(sqlQuery);

			var param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			param.Value = xsetHeaderID;

			// The using block disposes the reader whether the loop completes or a getter throws;
			// if one throws, the partly filled table is never returned.
			using (System.Data.IDataReader rawReader = database.ExecuteReader(cmd))
			{
				int ord_XSETID = rawReader.GetOrdinal("XSetID");
				int ord_ParentXSETID = rawReader.GetOrdinal("ParentXSETID");
				int ord_LinkInd = rawReader.GetOrdinal("LinkInd");
				int ord_PymtPlanCd = rawReader.GetOrdinal("PymtPlanCd");
				int ord_DayMonthDue = rawReader.GetOrdinal("DayMonthDue");
				int ord_DepositAmt = rawReader.GetOrdinal("DepositAmt");
				int ord_DownPymtPct = rawReader.GetOrdinal("DownPymtPct");
				int ord_NumPymt = rawReader.GetOrdinal("NumPymt");
				int ord_InstallmentFeeAmt = rawReader.GetOrdinal("InstallmentFeeAmt");
				int ord_InstallmentPct = rawReader.GetOrdinal("InstallmentPct");
				int ord_CollectedByAgentAmt = rawReader.GetOrdinal("CollectedByAgentAmt");
				int ord_MethodPymtCd = rawReader.GetOrdinal("MethodPymtCd");
				int ord_NextTermPymtPlanCd = rawReader.GetOrdinal("NextTermPymtPlanCd");
				int ord_MonthsBetweenPymt = rawReader.GetOrdinal("MonthsBetweenPymt");
				int ord_PymtCurrCd = rawReader.GetOrdinal("PymtCurrCd");
				int ord_AcctNo = rawReader.GetOrdinal("AcctNo");
				int ord_LocNo = rawReader.GetOrdinal("LocNo");
				int ord_RoutingNo = rawReader.GetOrdinal("RoutingNo");
				int ord_BankName = rawReader.GetOrdinal("BankName");
				int ord_PayrollFreqCd = rawReader.GetOrdinal("PayrollFreqCd");
				int ord_CheckNo = rawReader.GetOrdinal("CheckNo");
				int ord_PhysicalRecordReq = rawReader.GetOrdinal("PhysicalRecordReq");
				int ord_ExpDt = rawReader.GetOrdinal("ExpDt");
				int ord_ChargeDt = rawReader.GetOrdinal("ChargeDt");
				while (rawReader.Read())
				{
					PaymentOptionRow row = new PaymentOptionRow();
					row.XSetID = rawReader.GetInt32(ord_XSETID);
					row.ParentXSETID = rawReader.GetNullableInt32(ord_ParentXSETID);
					row.LinkInd = rawReader.GetNullableInt32(ord_LinkInd);
					row.PymtPlanCd = rawReader.GetDefaultableString(ord_PymtPlanCd);
					// DayMonthDue and MonthsBetweenPymt use the byte getter while NumPymt uses the
					// Int32 getter. Each getter is tied to its column's stored type, so changing a
					// column type means changing its getter here.
					row.DayMonthDue = rawReader.GetNullableByte(ord_DayMonthDue);
					row.DepositAmt = rawReader.GetNullableDecimal(ord_DepositAmt);
					row.DownPymtPct = rawReader.GetNullableDecimal(ord_DownPymtPct);
					row.NumPymt = rawReader.GetNullableInt32(ord_NumPymt);
					row.InstallmentFeeAmt = rawReader.GetNullableDecimal(ord_InstallmentFeeAmt);
					row.InstallmentPct = rawReader.GetNullableDecimal(ord_InstallmentPct);
					row.CollectedByAgentAmt = rawReader.GetNullableDecimal(ord_CollectedByAgentAmt);
					row.MethodPymtCd = rawReader.GetDefaultableString(ord_MethodPymtCd);
					row.NextTermPymtPlanCd = rawReader.GetDefaultableString(ord_NextTermPymtPlanCd);
					row.MonthsBetweenPymt = rawReader.GetNullableByte(ord_MonthsBetweenPymt);
					row.PymtCurrCd = rawReader.GetDefaultableString(ord_PymtCurrCd);
					// AcctNo, LocNo, RoutingNo, BankName and CheckNo are copied unchanged as
					// strings through the defaultable getter.
					row.AcctNo = rawReader.GetDefaultableString(ord_AcctNo);
					row.LocNo = rawReader.GetDefaultableString(ord_LocNo);
					row.RoutingNo = rawReader.GetDefaultableString(ord_RoutingNo);
					row.BankName = rawReader.GetDefaultableString(ord_BankName);
					row.PayrollFreqCd = rawReader.GetDefaultableString(ord_PayrollFreqCd);
					row.CheckNo = rawReader.GetDefaultableString(ord_CheckNo);
					row.PhysicalRecordReq = rawReader.GetDefaultableString(ord_PhysicalRecordReq);
					row.ExpDt = rawReader.GetNullableDateTime(ord_ExpDt);
					row.ChargeDt = rawReader.GetNullableDateTime(ord_ChargeDt);
					// Rows are appended in reader order; since the query has no ORDER BY, that
					// order is whatever the server returns.
					table.Add(row);
				}
			}

			return table;
		}
	}
}
