/*
 * Loads the XSETNameInfos rows for one XSet header into an XSetTable of NameInfosRow. Each row
 * holds only its ID and three nullable integer link columns, read with one parameterized query.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class NameInfosLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			XSetTable<NameInfosRow> result = new XSetTable<NameInfosRow>();

			SqlCommand command = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PkgRefXSETId
                FROM XSETNameInfos
                WHERE XSETHeaderID = @XSETHeaderID");
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalRefXSETID = reader.GetOrdinal("RefXSETID");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				// PkgRefXSETId is spelled with a lower-case d here, and the select list and row
				// property use the same spelling.
				int ordinalPkgRefXSETId = reader.GetOrdinal("PkgRefXSETId");

				while(reader.Read())
				{
					NameInfosRow row = new NameInfosRow();

					// XSetID is read with plain GetInt32, so it cannot be NULL.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.RefXSETID = reader.GetNullableInt32( ordinalRefXSETID );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					row.PkgRefXSETId = reader.GetNullableInt32( ordinalPkgRefXSETId );

					result.Add(row);
				}
			}

			// An empty table comes back when the header has no matching records.
			return result;
		}
	}
}
