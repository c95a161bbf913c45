/*
 * Loads the XSETOption rows for one XSet header into an XSetTable of OptionRow. It runs one
 * parameterized query, resolves each ordinal once, and maps each record to a new row in reader
 * order.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class OptionLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			XSetTable<OptionRow> result = new XSetTable<OptionRow>();

			SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, OptionCd, BenefitsCd, OptionDescCd, OptionValue
                FROM XSETOption
                WHERE XSETHeaderID = @XSETHeaderID");
			// The header ID is bound as an Int parameter rather than concatenated into the query.
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalParentXSETID = reader.GetOrdinal("ParentXSETID");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				int ordinalOptionCd = reader.GetOrdinal("OptionCd");
				int ordinalBenefitsCd = reader.GetOrdinal("BenefitsCd");
				int ordinalOptionDescCd = reader.GetOrdinal("OptionDescCd");
				int ordinalOptionValue = reader.GetOrdinal("OptionValue");

				while(reader.Read())
				{
					OptionRow row = new OptionRow();

					// Plain GetInt32 is used only for XSetID, so a NULL in that column fails the
					// load.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.ParentXSETID = reader.GetNullableInt32( ordinalParentXSETID );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					row.OptionCd = reader.GetDefaultableString( ordinalOptionCd );
					row.BenefitsCd = reader.GetDefaultableString( ordinalBenefitsCd );
					row.OptionDescCd = reader.GetDefaultableString( ordinalOptionDescCd );
					// OptionValue is read as a nullable decimal, while the three code columns
					// before it come back as strings.
					row.OptionValue = reader.GetNullableDecimal( ordinalOptionValue );

					result.Add(row);
				}
			}

			// With no matching options the empty table is returned.
			return result;
		}
	}
}
