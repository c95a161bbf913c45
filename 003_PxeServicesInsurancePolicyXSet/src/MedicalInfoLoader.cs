/*
 * Loads the XSETMedicalInfo rows for one XSet header into an XSetTable of MedicalInfoRow. It runs
 * one parameterized query, resolves the six ordinals once, and adds one row per record in reader
 * order.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class MedicalInfoLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			XSetTable<MedicalInfoRow> result = new XSetTable<MedicalInfoRow>();

			SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, TimeUnderPhysicianCare, SignatureInd, SignedDt
                FROM XSETMedicalInfo
                WHERE XSETHeaderID = @XSETHeaderID");
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalParentXSETID = reader.GetOrdinal("ParentXSETID");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				int ordinalTimeUnderPhysicianCare = reader.GetOrdinal("TimeUnderPhysicianCare");
				int ordinalSignatureInd = reader.GetOrdinal("SignatureInd");
				int ordinalSignedDt = reader.GetOrdinal("SignedDt");

				while(reader.Read())
				{
					MedicalInfoRow row = new MedicalInfoRow();

					// Plain GetInt32 is used only for XSetID, so a NULL in that column makes the
					// load throw.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.ParentXSETID = reader.GetNullableInt32( ordinalParentXSETID );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					// TimeUnderPhysicianCare is read as a nullable byte, so the row property has
					// to be a nullable byte too, and values above 255 cannot be held.
					row.TimeUnderPhysicianCare = reader.GetNullableByte( ordinalTimeUnderPhysicianCare );
					row.SignatureInd = reader.GetDefaultableString( ordinalSignatureInd );
					row.SignedDt = reader.GetNullableDateTime( ordinalSignedDt );

					result.Add(row);
				}
			}

			// An empty table, not null, comes back when the header has no medical records.
			return result;
		}
	}
}
