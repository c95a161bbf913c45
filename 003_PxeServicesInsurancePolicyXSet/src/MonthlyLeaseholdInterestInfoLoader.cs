/*
 * Loads the XSETMonthlyLeaseholdInterestInfo rows of one XSet header into an XSetTable of
 * MonthlyLeaseholdInterestInfoRow. It runs one parameterized query, resolves the seven ordinals
 * once, and builds one row per record in reader order.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class MonthlyLeaseholdInterestInfoLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			XSetTable<MonthlyLeaseholdInterestInfoRow> result = new XSetTable<MonthlyLeaseholdInterestInfoRow>();

			// The three amount columns are read as nullable decimals and PymtDt as a nullable
			// date. No column in this table is read as a string.
			SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, BonusAmt, ImprvAmt, PrepaidRentAmt, PymtDt
                FROM XSETMonthlyLeaseholdInterestInfo
                WHERE XSETHeaderID = @XSETHeaderID");
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				// Ordinals are resolved before the loop, so a renamed column throws even when
				// there are no rows.
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalParentXSETID = reader.GetOrdinal("ParentXSETID");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				int ordinalBonusAmt = reader.GetOrdinal("BonusAmt");
				int ordinalImprvAmt = reader.GetOrdinal("ImprvAmt");
				int ordinalPrepaidRentAmt = reader.GetOrdinal("PrepaidRentAmt");
				int ordinalPymtDt = reader.GetOrdinal("PymtDt");

				while(reader.Read())
				{
					MonthlyLeaseholdInterestInfoRow row = new MonthlyLeaseholdInterestInfoRow();

					// Only XSetID uses plain GetInt32, so it cannot be NULL without failing the
					// load.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.ParentXSETID = reader.GetNullableInt32( ordinalParentXSETID );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					row.BonusAmt = reader.GetNullableDecimal( ordinalBonusAmt );
					row.ImprvAmt = reader.GetNullableDecimal( ordinalImprvAmt );
					row.PrepaidRentAmt = reader.GetNullableDecimal( ordinalPrepaidRentAmt );
					row.PymtDt = reader.GetNullableDateTime( ordinalPymtDt );

					result.Add(row);
				}
			}

			// An empty table, not null, is returned for a header with no matching records.
			return result;
		}
	}
}
