/*
 * Loads the XSETNameID rows for one XSet header into an XSetTable of NameIDRow. It runs one
 * parameterized query, resolves the six ordinals once, and maps each record to a new row in reader
 * order.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class NameIDLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			XSetTable<NameIDRow> result = new XSetTable<NameIDRow>();

			// The parent link column is spelled ParentXSetID here, and the GetOrdinal call and row
			// property below use the same spelling.
			SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSetID, LinkInd, InsNameNo, FinancialInfoNoCd, FinancialInfoNo
                FROM XSETNameID
                WHERE XSETHeaderID = @XSETHeaderID");
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalParentXSetID = reader.GetOrdinal("ParentXSetID");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				int ordinalInsNameNo = reader.GetOrdinal("InsNameNo");
				int ordinalFinancialInfoNoCd = reader.GetOrdinal("FinancialInfoNoCd");
				int ordinalFinancialInfoNo = reader.GetOrdinal("FinancialInfoNo");

				while(reader.Read())
				{
					NameIDRow row = new NameIDRow();

					// XSetID is read with plain GetInt32, so a NULL there throws instead of
					// reaching the row.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.ParentXSetID = reader.GetNullableInt32( ordinalParentXSetID );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					// InsNameNo and FinancialInfoNo are read as strings, not numbers.
					row.InsNameNo = reader.GetDefaultableString( ordinalInsNameNo );
					row.FinancialInfoNoCd = reader.GetDefaultableString( ordinalFinancialInfoNoCd );
					row.FinancialInfoNo = reader.GetDefaultableString( ordinalFinancialInfoNo );

					result.Add(row);
				}
			}

			// With no matching records the table comes back empty.
			return result;
		}
	}
}
