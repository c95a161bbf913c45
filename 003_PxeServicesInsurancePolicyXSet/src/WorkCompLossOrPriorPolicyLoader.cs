/*
 * Loads the WorkComp loss or prior-policy records for one XSet header from
 * XSETWorkCompLossOrPriorPolicy into an XSetTable of WorkCompLossOrPriorPolicyRow. One
 * parameterized query supplies 23 columns per record, covering policy dates, insurer details,
 * claim counts, paid and reserved amounts, and rating factors. Ordinals are resolved before the
 * loop, and each record is mapped to one row in read order. The table is returned as
 * XSetTableBase.
 */
namespace PxeServices.Insurance.Policy.XSet
{
	using SISNetUtilities;

	public class WorkCompLossOrPriorPolicyLoader : XSetTableLoaderBase
	{
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
            var xsetWorkCompLossOrPriorPolicyTable = new XSetTable<WorkCompLossOrPriorPolicyRow>();
			// The 23 columns give ordinals 0 for XSetID through 22 for ExperienceModFac. Like the
			// assigned-risk query, this one selects no RefXSETID column.
			var sql = "SELECT XSetID, LinkInd, AnnAmt, CompanyDFac, EffDt, ExpDt, InsurerName, MultiStateInd, NAICCd, NumClaims, NumClaimsPaid, NumMedicalClaimsPaid, PaidTotalAmt, PolicyNo, PremTcd, ReserveTotalAmt, ScheduledRtFac, TotalIncurredAmt, TotalIndemnityPaidAmt, TotalMedicalPaidAmt, ValuationDt, LossRAInd, ExperienceModFac\r\n                FROM XSETWorkCompLossOrPriorPolicy\r\n                WHERE XSETHeaderID = @XSETHeaderID";
			var cmd = new System.Data.SqlClient.SqlCommand(sql);
			// The header ID is bound as a typed Int parameter, so the SQL text never changes with
			// the value.
			var XSETHeaderIDSqlParamater = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			XSETHeaderIDSqlParamater.Value = xsetHeaderID;
            using (var reader = database.ExecuteReader(cmd))
			{
				// All positions are fixed before the first Read, so a name that differs from the
				// SELECT list fails here rather than partway through the rows.
				int XSetIDOrdinal = reader.GetOrdinal("XSetID");
				int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
				int AnnAmtOrdinal = reader.GetOrdinal("AnnAmt");
				int CompanyDFacOrdinal = reader.GetOrdinal("CompanyDFac");
				int EffDtOrdinal = reader.GetOrdinal("EffDt");
				int ExpDtOrdinal = reader.GetOrdinal("ExpDt");
				int InsurerNameOrdinal = reader.GetOrdinal("InsurerName");
				int MultiStateIndOrdinal = reader.GetOrdinal("MultiStateInd");
				int NAICCdOrdinal = reader.GetOrdinal("NAICCd");
				int NumClaimsOrdinal = reader.GetOrdinal("NumClaims");
				int NumClaimsPaidOrdinal = reader.GetOrdinal("NumClaimsPaid");
				int NumMedicalClaimsPaidOrdinal = reader.GetOrdinal("NumMedicalClaimsPaid");
				int PaidTotalAmtOrdinal = reader.GetOrdinal("PaidTotalAmt");
				int PolicyNoOrdinal = reader.GetOrdinal("PolicyNo");
				int PremTcdOrdinal = reader.GetOrdinal("PremTcd");
				int ReserveTotalAmtOrdinal = reader.GetOrdinal("ReserveTotalAmt");
				int ScheduledRtFacOrdinal = reader.GetOrdinal("ScheduledRtFac");
				int TotalIncurredAmtOrdinal = reader.GetOrdinal("TotalIncurredAmt");
				int TotalIndemnityPaidAmtOrdinal = reader.GetOrdinal("TotalIndemnityPaidAmt");
				int TotalMedicalPaidAmtOrdinal = reader.GetOrdinal("TotalMedicalPaidAmt");
				int ValuationDtOrdinal = reader.GetOrdinal("ValuationDt");
				int LossRAIndOrdinal = reader.GetOrdinal("LossRAInd");
				int ExperienceModFacOrdinal = reader.GetOrdinal("ExperienceModFac");
				
				while (reader.Read())
				{
					// The factor columns differ in type: CompanyDFac is read as a nullable
					// decimal, while ScheduledRtFac and ExperienceModFac use the nullable Int32
					// helper. The amount columns are copied as stored, and nothing here checks
					// PaidTotalAmt against the indemnity and medical paid totals.
					var row = new WorkCompLossOrPriorPolicyRow
					{
						XSetID = reader.GetInt32(XSetIDOrdinal),
						LinkInd = reader.GetNullableInt32(LinkIndOrdinal),
						AnnAmt = reader.GetNullableDecimal(AnnAmtOrdinal),
						CompanyDFac = reader.GetNullableDecimal(CompanyDFacOrdinal),
						EffDt = reader.GetNullableDateTime(EffDtOrdinal),
						ExpDt = reader.GetNullableDateTime(ExpDtOrdinal),
						InsurerName = reader.GetDefaultableString(InsurerNameOrdinal),
						MultiStateInd = reader.GetDefaultableString(MultiStateIndOrdinal),
						NAICCd = reader.GetDefaultableString(NAICCdOrdinal),
						NumClaims = reader.GetNullableInt32(NumClaimsOrdinal),
						NumClaimsPaid = reader.GetNullableInt32(NumClaimsPaidOrdinal),
						NumMedicalClaimsPaid = reader.GetNullableInt32(NumMedicalClaimsPaidOrdinal),
						PaidTotalAmt = reader.GetNullableDecimal(PaidTotalAmtOrdinal),
						PolicyNo = reader.GetDefaultableString(PolicyNoOrdinal),
						PremTcd = reader.GetDefaultableString(PremTcdOrdinal),
						ReserveTotalAmt = reader.GetNullableDecimal(ReserveTotalAmtOrdinal),
						ScheduledRtFac = reader.GetNullableInt32(ScheduledRtFacOrdinal),
						TotalIncurredAmt = reader.GetNullableDecimal(TotalIncurredAmtOrdinal),
						TotalIndemnityPaidAmt = reader.GetNullableDecimal(TotalIndemnityPaidAmtOrdinal),
						TotalMedicalPaidAmt = reader.GetNullableDecimal(TotalMedicalPaidAmtOrdinal),
						ValuationDt = reader.GetNullableDateTime(ValuationDtOrdinal),
						LossRAInd = reader.GetDefaultableString(LossRAIndOrdinal),
						ExperienceModFac = reader.GetNullableInt32(ExperienceModFacOrdinal)
					};
                    // Rows are appended in the order the server returns them, with no check for
                    // repeated XSetID values.
                    xsetWorkCompLossOrPriorPolicyTable.Add(row);
				}
			}
			
            return xsetWorkCompLossOrPriorPolicyTable;
		}
	}
}
