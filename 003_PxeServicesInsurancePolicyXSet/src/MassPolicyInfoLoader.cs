/*
 * Loads the XSETMassPolicyInfo rows of one XSet header into an XSetTable of MassPolicyInfoRow, one
 * row per record. It uses one parameterized query, and the column ordinals are resolved before the
 * read loop.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class MassPolicyInfoLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			XSetTable<MassPolicyInfoRow> result = new XSetTable<MassPolicyInfoRow>();

			// CDaysPerMonth and DistOWtoWork are both read as strings, so a numeric value in
			// either reaches the row as text.
			SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSetId, LinkInd, CDaysPerMonth, DistOWtoWork
                FROM XSETMassPolicyInfo
                WHERE XSETHeaderID = @XSETHeaderID");
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalParentXSetId = reader.GetOrdinal("ParentXSetId");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				int ordinalCDaysPerMonth = reader.GetOrdinal("CDaysPerMonth");
				int ordinalDistOWtoWork = reader.GetOrdinal("DistOWtoWork");

				while(reader.Read())
				{
					MassPolicyInfoRow row = new MassPolicyInfoRow();

					// XSetID is the one column read without a nullable or defaultable helper, so a
					// NULL there fails the whole load.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.ParentXSetId = reader.GetNullableInt32( ordinalParentXSetId );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					row.CDaysPerMonth = reader.GetDefaultableString( ordinalCDaysPerMonth );
					row.DistOWtoWork = reader.GetDefaultableString( ordinalDistOWtoWork );

					result.Add(row);
				}
			}

			// With no matching records the loop never runs and the empty table is returned.
			return result;
		}
	}
}
