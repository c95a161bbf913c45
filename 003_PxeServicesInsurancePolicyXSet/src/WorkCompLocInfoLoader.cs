/*
 * Loads the WorkCompLocInfo records for one XSet header into an XSetTable of WorkCompLocInfoRow.
 * It reads five columns per record through one parameterized query.
 */
namespace PxeServices.Insurance.Policy.XSet
{
	using SISNetUtilities;

	public class WorkCompLocInfoLoader : XSetTableLoaderBase
	{
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
            var xsetWorkCompLocInfoTable = new XSetTable<WorkCompLocInfoRow>();
			// The five columns give ordinals 0 to 4. NAICSCd is kept as text and NumEmp as a
			// nullable Int32.
			var sql = "SELECT XSetID, RefXSETID, LinkInd, NAICSCd, NumEmp\r\n                FROM XSETWorkCompLocInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID";
			var cmd = new System.Data.SqlClient.SqlCommand(sql);
			var XSETHeaderIDSqlParamater = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			XSETHeaderIDSqlParamater.Value = xsetHeaderID;
            using (var reader = database.ExecuteReader(cmd))
			{
				int XSetIDOrdinal = reader.GetOrdinal("XSetID");
				int RefXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
				int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
				int NAICSCdOrdinal = reader.GetOrdinal("NAICSCd");
				int NumEmpOrdinal = reader.GetOrdinal("NumEmp");
				
				while (reader.Read())
				{
					var row = new WorkCompLocInfoRow
					{
						XSetID = reader.GetInt32(XSetIDOrdinal),
						RefXSETID = reader.GetNullableInt32(RefXSETIDOrdinal),
						LinkInd = reader.GetNullableInt32(LinkIndOrdinal),
						NAICSCd = reader.GetDefaultableString(NAICSCdOrdinal),
						NumEmp = reader.GetNullableInt32(NumEmpOrdinal)
					};
                    // When nothing matches, the table stays empty but is still returned.
                    xsetWorkCompLocInfoTable.Add(row);
				}
			}
			
            return xsetWorkCompLocInfoTable;
		}
	}
}
