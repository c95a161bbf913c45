/*
 * Loads the WorkComp assigned-risk records for one XSet header from XSETWorkCompAssignedRisk into
 * an XSetTable of WorkCompAssignedRiskRow. It runs one parameterized query and maps each returned
 * record to a row in read order.
 */
namespace PxeServices.Insurance.Policy.XSet
{
	using SISNetUtilities;

	public class WorkCompAssignedRiskLoader : XSetTableLoaderBase
	{
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
            var xsetWorkCompAssignedRiskTable = new XSetTable<WorkCompAssignedRiskRow>();
			// No RefXSETID column is selected for this table, so each row keeps only XSetID and
			// LinkInd as identifiers.
			var sql = "SELECT XSetID, LinkInd, ApplicantStatementDesc, MaxPayrollStateCd, NumInsurersDeclined, PreviousCovCd, IncludesNonNCCIStatesInd, SignatureDt\r\n                FROM XSETWorkCompAssignedRisk\r\n                WHERE XSETHeaderID = @XSETHeaderID";
			var cmd = new System.Data.SqlClient.SqlCommand(sql);
			var XSETHeaderIDSqlParamater = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			XSETHeaderIDSqlParamater.Value = xsetHeaderID;
            using (var reader = database.ExecuteReader(cmd))
			{
				// The eight ordinals run from 0 for XSetID to 7 for SignatureDt, matching the
				// SELECT order.
				int XSetIDOrdinal = reader.GetOrdinal("XSetID");
				int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
				int ApplicantStatementDescOrdinal = reader.GetOrdinal("ApplicantStatementDesc");
				int MaxPayrollStateCdOrdinal = reader.GetOrdinal("MaxPayrollStateCd");
				int NumInsurersDeclinedOrdinal = reader.GetOrdinal("NumInsurersDeclined");
				int PreviousCovCdOrdinal = reader.GetOrdinal("PreviousCovCd");
				int IncludesNonNCCIStatesIndOrdinal = reader.GetOrdinal("IncludesNonNCCIStatesInd");
				int SignatureDtOrdinal = reader.GetOrdinal("SignatureDt");
				
				while (reader.Read())
				{
					// Apart from the two ID columns, only NumInsurersDeclined is numeric and
					// SignatureDt is the one date. IncludesNonNCCIStatesInd and the other code
					// columns stay strings.
					var row = new WorkCompAssignedRiskRow
					{
						XSetID = reader.GetInt32(XSetIDOrdinal),
						LinkInd = reader.GetNullableInt32(LinkIndOrdinal),
						ApplicantStatementDesc = reader.GetDefaultableString(ApplicantStatementDescOrdinal),
						MaxPayrollStateCd = reader.GetDefaultableString(MaxPayrollStateCdOrdinal),
						NumInsurersDeclined = reader.GetNullableInt32(NumInsurersDeclinedOrdinal),
						PreviousCovCd = reader.GetDefaultableString(PreviousCovCdOrdinal),
						IncludesNonNCCIStatesInd = reader.GetDefaultableString(IncludesNonNCCIStatesIndOrdinal),
						SignatureDt = reader.GetNullableDateTime(SignatureDtOrdinal)
					};
                    xsetWorkCompAssignedRiskTable.Add(row);
				}
			}
			
            // A header with no matching records returns the empty table created at the start.
            return xsetWorkCompAssignedRiskTable;
		}
	}
}
