/*
 * Loads the XSETMassDriver rows for one XSet header into an XSetTable of MassDriverRow. Load runs
 * one parameterized query and resolves every column ordinal before the read loop. It then copies
 * each record into a new row in reader order and returns the table through its base type.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class MassDriverLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			XSetTable<MassDriverRow> result = new XSetTable<MassDriverRow>();

			// UsePct1 and UsePct2 are read as strings, not numbers, so they reach the row as text.
			SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSetId, LinkInd, OwnerAuto1Ind, OwnerAuto2Ind, UsePct1, UsePct2, FirstLicMADt, FirstLicOtherDt, FirstLicCycleDt
                FROM XSETMassDriver
                WHERE XSETHeaderID = @XSETHeaderID");
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				// Ordinals are fetched once, outside the loop. A column missing from the select
				// list throws here even when the header has no rows.
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalParentXSetId = reader.GetOrdinal("ParentXSetId");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				int ordinalOwnerAuto1Ind = reader.GetOrdinal("OwnerAuto1Ind");
				int ordinalOwnerAuto2Ind = reader.GetOrdinal("OwnerAuto2Ind");
				int ordinalUsePct1 = reader.GetOrdinal("UsePct1");
				int ordinalUsePct2 = reader.GetOrdinal("UsePct2");
				int ordinalFirstLicMADt = reader.GetOrdinal("FirstLicMADt");
				int ordinalFirstLicOtherDt = reader.GetOrdinal("FirstLicOtherDt");
				int ordinalFirstLicCycleDt = reader.GetOrdinal("FirstLicCycleDt");

				while(reader.Read())
				{
					MassDriverRow row = new MassDriverRow();

					// Only XSetID uses plain GetInt32, so it must not be NULL. The three licence
					// dates go through the nullable date reader.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.ParentXSetId = reader.GetNullableInt32( ordinalParentXSetId );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					row.OwnerAuto1Ind = reader.GetDefaultableString( ordinalOwnerAuto1Ind );
					row.OwnerAuto2Ind = reader.GetDefaultableString( ordinalOwnerAuto2Ind );
					row.UsePct1 = reader.GetDefaultableString( ordinalUsePct1 );
					row.UsePct2 = reader.GetDefaultableString( ordinalUsePct2 );
					row.FirstLicMADt = reader.GetNullableDateTime( ordinalFirstLicMADt );
					row.FirstLicOtherDt = reader.GetNullableDateTime( ordinalFirstLicOtherDt );
					row.FirstLicCycleDt = reader.GetNullableDateTime( ordinalFirstLicCycleDt );

					result.Add(row);
				}
			}

			// A header with no matching rows returns an empty table, not null.
			return result;
		}
	}
}
