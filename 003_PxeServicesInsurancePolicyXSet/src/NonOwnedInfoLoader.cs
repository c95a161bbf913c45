/*
 * Loads the XSETNonOwnedInfo rows for one XSet header into an XSetTable of NonOwnedInfoRow. It
 * runs one parameterized query, resolves the seven ordinals once, and adds one row per record in
 * reader order.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class NonOwnedInfoLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			XSetTable<NonOwnedInfoRow> result = new XSetTable<NonOwnedInfoRow>();

			SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, NonOwnedClsCd, NonOwnedGrpTcd, NumNonOwned, NonOwnedPct
                FROM XSETNonOwnedInfo
                WHERE XSETHeaderID = @XSETHeaderID");
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				// Ordinals are fetched before the loop, so a missing column throws even when there
				// are no rows.
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalParentXSETID = reader.GetOrdinal("ParentXSETID");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				int ordinalNonOwnedClsCd = reader.GetOrdinal("NonOwnedClsCd");
				int ordinalNonOwnedGrpTcd = reader.GetOrdinal("NonOwnedGrpTcd");
				int ordinalNumNonOwned = reader.GetOrdinal("NumNonOwned");
				int ordinalNonOwnedPct = reader.GetOrdinal("NonOwnedPct");

				while(reader.Read())
				{
					NonOwnedInfoRow row = new NonOwnedInfoRow();

					// XSetID is the only column read with plain GetInt32, so a NULL there makes
					// the load throw.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.ParentXSETID = reader.GetNullableInt32( ordinalParentXSETID );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					row.NonOwnedClsCd = reader.GetDefaultableString( ordinalNonOwnedClsCd );
					row.NonOwnedGrpTcd = reader.GetDefaultableString( ordinalNonOwnedGrpTcd );
					// NumNonOwned is read as a nullable int and NonOwnedPct as a nullable decimal.
					// The two codes above are strings.
					row.NumNonOwned = reader.GetNullableInt32( ordinalNumNonOwned );
					row.NonOwnedPct = reader.GetNullableDecimal( ordinalNonOwnedPct );

					result.Add(row);
				}
			}

			// A header with no matching records returns an empty table, not null.
			return result;
		}
	}
}
