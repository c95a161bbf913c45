/*
 * Loads the WorkComp loss records for one XSet header from XSETWorkCompLoss into an XSetTable of
 * WorkCompLossRow. Load binds the header ID as a parameter, resolves the ordinals of all 28
 * columns before reading, and then builds one row per returned record. The row gets dates,
 * descriptive text, indicator strings and reporter details. The finished table is returned as
 * XSetTableBase.
 */
namespace PxeServices.Insurance.Policy.XSet
{
	using SISNetUtilities;

	public class WorkCompLossLoader : XSetTableLoaderBase
	{
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
            var xsetWorkCompLossTable = new XSetTable<WorkCompLossRow>();
			// The 28 columns map to ordinals 0 to 27, from XSetID to AdminNotifiedDt. The column
			// is spelled LastWokDt here and everywhere it is read, so renaming it means changing
			// the SELECT, the ordinal lookup and the initializer together.
			var sql = "SELECT XSetID, RefXSETID, LinkInd, IncidentDt, IncidentTime, LastWokDt, EmployerNotifiedDt, DisabilityStartDt, InjuryDesc, PartAffected, OnPremisesInd, MatlHandledDesc, ActivityDesc, ProcessDesc, IncidentDesc, EstmReturnedDt, ReturnedDt, DemiseDt, SafetyInd, SafetyUseInd, CompensableInd, InjuryCauseCd, InjuredDeathInd, ReportedBy, WorkTelNo, Position, SignedDt, AdminNotifiedDt\r\n                FROM XSETWorkCompLoss\r\n                WHERE XSETHeaderID = @XSETHeaderID";
			var cmd = new System.Data.SqlClient.SqlCommand(sql);
			var XSETHeaderIDSqlParamater = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			XSETHeaderIDSqlParamater.Value = xsetHeaderID;
            // Disposal through using also covers a getter throwing partway through; the exception
            // then propagates and the rows built so far are discarded.
            using (var reader = database.ExecuteReader(cmd))
			{
				int XSetIDOrdinal = reader.GetOrdinal("XSetID");
				int RefXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
				int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
				// IncidentDt and IncidentTime are separate columns: the date goes through the
				// DateTime helper, while the time is read below as a nullable Int32.
				int IncidentDtOrdinal = reader.GetOrdinal("IncidentDt");
				int IncidentTimeOrdinal = reader.GetOrdinal("IncidentTime");
				int LastWokDtOrdinal = reader.GetOrdinal("LastWokDt");
				int EmployerNotifiedDtOrdinal = reader.GetOrdinal("EmployerNotifiedDt");
				int DisabilityStartDtOrdinal = reader.GetOrdinal("DisabilityStartDt");
				int InjuryDescOrdinal = reader.GetOrdinal("InjuryDesc");
				int PartAffectedOrdinal = reader.GetOrdinal("PartAffected");
				int OnPremisesIndOrdinal = reader.GetOrdinal("OnPremisesInd");
				int MatlHandledDescOrdinal = reader.GetOrdinal("MatlHandledDesc");
				int ActivityDescOrdinal = reader.GetOrdinal("ActivityDesc");
				int ProcessDescOrdinal = reader.GetOrdinal("ProcessDesc");
				int IncidentDescOrdinal = reader.GetOrdinal("IncidentDesc");
				int EstmReturnedDtOrdinal = reader.GetOrdinal("EstmReturnedDt");
				int ReturnedDtOrdinal = reader.GetOrdinal("ReturnedDt");
				int DemiseDtOrdinal = reader.GetOrdinal("DemiseDt");
				int SafetyIndOrdinal = reader.GetOrdinal("SafetyInd");
				int SafetyUseIndOrdinal = reader.GetOrdinal("SafetyUseInd");
				int CompensableIndOrdinal = reader.GetOrdinal("CompensableInd");
				int InjuryCauseCdOrdinal = reader.GetOrdinal("InjuryCauseCd");
				int InjuredDeathIndOrdinal = reader.GetOrdinal("InjuredDeathInd");
				int ReportedByOrdinal = reader.GetOrdinal("ReportedBy");
				int WorkTelNoOrdinal = reader.GetOrdinal("WorkTelNo");
				int PositionOrdinal = reader.GetOrdinal("Position");
				int SignedDtOrdinal = reader.GetOrdinal("SignedDt");
				int AdminNotifiedDtOrdinal = reader.GetOrdinal("AdminNotifiedDt");
				
				// The loop ends when Read reports no further record, so zero matching records
				// leave the table empty.
				while (reader.Read())
				{
					// Nine date columns use GetNullableDateTime. Indicator columns such as
					// OnPremisesInd, SafetyInd and InjuredDeathInd stay strings, so no yes/no
					// conversion happens here.
					var row = new WorkCompLossRow
					{
						XSetID = reader.GetInt32(XSetIDOrdinal),
						RefXSETID = reader.GetNullableInt32(RefXSETIDOrdinal),
						LinkInd = reader.GetNullableInt32(LinkIndOrdinal),
						IncidentDt = reader.GetNullableDateTime(IncidentDtOrdinal),
						IncidentTime = reader.GetNullableInt32(IncidentTimeOrdinal),
						LastWokDt = reader.GetNullableDateTime(LastWokDtOrdinal),
						EmployerNotifiedDt = reader.GetNullableDateTime(EmployerNotifiedDtOrdinal),
						DisabilityStartDt = reader.GetNullableDateTime(DisabilityStartDtOrdinal),
						InjuryDesc = reader.GetDefaultableString(InjuryDescOrdinal),
						PartAffected = reader.GetDefaultableString(PartAffectedOrdinal),
						OnPremisesInd = reader.GetDefaultableString(OnPremisesIndOrdinal),
						MatlHandledDesc = reader.GetDefaultableString(MatlHandledDescOrdinal),
						ActivityDesc = reader.GetDefaultableString(ActivityDescOrdinal),
						ProcessDesc = reader.GetDefaultableString(ProcessDescOrdinal),
						IncidentDesc = reader.GetDefaultableString(IncidentDescOrdinal),
						EstmReturnedDt = reader.GetNullableDateTime(EstmReturnedDtOrdinal),
						ReturnedDt = reader.GetNullableDateTime(ReturnedDtOrdinal),
						DemiseDt = reader.GetNullableDateTime(DemiseDtOrdinal),
						SafetyInd = reader.GetDefaultableString(SafetyIndOrdinal),
						SafetyUseInd = reader.GetDefaultableString(SafetyUseIndOrdinal),
						CompensableInd = reader.GetDefaultableString(CompensableIndOrdinal),
						InjuryCauseCd = reader.GetDefaultableString(InjuryCauseCdOrdinal),
						InjuredDeathInd = reader.GetDefaultableString(InjuredDeathIndOrdinal),
						ReportedBy = reader.GetDefaultableString(ReportedByOrdinal),
						WorkTelNo = reader.GetDefaultableString(WorkTelNoOrdinal),
						Position = reader.GetDefaultableString(PositionOrdinal),
						SignedDt = reader.GetNullableDateTime(SignedDtOrdinal),
						AdminNotifiedDt = reader.GetNullableDateTime(AdminNotifiedDtOrdinal)
					};
                    // Each record becomes one appended row, with no check for repeated XSetID
                    // values.
                    xsetWorkCompLossTable.Add(row);
				}
			}
			
            return xsetWorkCompLossTable;
		}
	}
}
