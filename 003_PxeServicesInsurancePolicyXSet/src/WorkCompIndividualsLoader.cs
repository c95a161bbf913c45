/*
 * Loads the WorkComp individual records for one XSet header from XSETWorkCompIndividuals into an
 * XSetTable of WorkCompIndividualsRow. It uses one parameterized query, resolves the column
 * positions once, and builds one row per record.
 */
namespace PxeServices.Insurance.Policy.XSet
{
	using SISNetUtilities;

	public class WorkCompIndividualsLoader : XSetTableLoaderBase
	{
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
            var xsetWorkCompIndividualsTable = new XSetTable<WorkCompIndividualsRow>();
			// The column is spelled RefXSetID here, and the same casing is used in GetOrdinal and
			// on the row. The 13 columns give ordinals 0 to 12, ending with IndividualTCd.
			var sql = "SELECT XSetID, RefXSetID, LinkInd, BirthDt, DutiesDesc, EstmARAmt, IncludedExcludedCd, OwnershipPct, RtgClsCd, StateCd, TitleRelationshipCd, SeqNo, IndividualTCd\r\n                FROM XSETWorkCompIndividuals\r\n                WHERE XSETHeaderID = @XSETHeaderID";
			var cmd = new System.Data.SqlClient.SqlCommand(sql);
			var XSETHeaderIDSqlParamater = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			XSETHeaderIDSqlParamater.Value = xsetHeaderID;
            using (var reader = database.ExecuteReader(cmd))
			{
				int XSetIDOrdinal = reader.GetOrdinal("XSetID");
				int RefXSetIDOrdinal = reader.GetOrdinal("RefXSetID");
				int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
				int BirthDtOrdinal = reader.GetOrdinal("BirthDt");
				int DutiesDescOrdinal = reader.GetOrdinal("DutiesDesc");
				int EstmARAmtOrdinal = reader.GetOrdinal("EstmARAmt");
				int IncludedExcludedCdOrdinal = reader.GetOrdinal("IncludedExcludedCd");
				int OwnershipPctOrdinal = reader.GetOrdinal("OwnershipPct");
				int RtgClsCdOrdinal = reader.GetOrdinal("RtgClsCd");
				int StateCdOrdinal = reader.GetOrdinal("StateCd");
				int TitleRelationshipCdOrdinal = reader.GetOrdinal("TitleRelationshipCd");
				int SeqNoOrdinal = reader.GetOrdinal("SeqNo");
				int IndividualTCdOrdinal = reader.GetOrdinal("IndividualTCd");
				
				while (reader.Read())
				{
					// BirthDt maps through the nullable DateTime helper, and EstmARAmt and
					// OwnershipPct through the nullable decimal helper. SeqNo uses the Int16
					// helper, so the row property types must agree with these getters.
					var row = new WorkCompIndividualsRow
					{
						XSetID = reader.GetInt32(XSetIDOrdinal),
						RefXSetID = reader.GetNullableInt32(RefXSetIDOrdinal),
						LinkInd = reader.GetNullableInt32(LinkIndOrdinal),
						BirthDt = reader.GetNullableDateTime(BirthDtOrdinal),
						DutiesDesc = reader.GetDefaultableString(DutiesDescOrdinal),
						EstmARAmt = reader.GetNullableDecimal(EstmARAmtOrdinal),
						IncludedExcludedCd = reader.GetDefaultableString(IncludedExcludedCdOrdinal),
						OwnershipPct = reader.GetNullableDecimal(OwnershipPctOrdinal),
						RtgClsCd = reader.GetDefaultableString(RtgClsCdOrdinal),
						StateCd = reader.GetDefaultableString(StateCdOrdinal),
						TitleRelationshipCd = reader.GetDefaultableString(TitleRelationshipCdOrdinal),
						SeqNo = reader.GetNullableInt16(SeqNoOrdinal),
						IndividualTCd = reader.GetDefaultableString(IndividualTCdOrdinal)
					};
                    // Rows keep the server's return order; SeqNo is copied but not used to sort
                    // them.
                    xsetWorkCompIndividualsTable.Add(row);
				}
			}
			
            return xsetWorkCompIndividualsTable;
		}
	}
}
