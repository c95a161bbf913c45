/*
 * Loads the XSETPersUmbrella records for one XSET header into an XSetTable of PersUmbrellaRow. It
 * follows the same sequence as the sibling loaders. A typed header-ID parameter goes to
 * CDatabase.ExecuteReader, and each column gets one ordinal lookup before reading. Each record
 * then becomes one new row object appended to the table. Thirteen of the twenty columns are counts
 * read through the nullable byte getter.
 */
using PxeServices;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
	public class PersUmbrellaLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			XSetTable<PersUmbrellaRow> table = new XSetTable<PersUmbrellaRow>();

			// This query selects RefXSETID where the policy, vehicle, payment and driver queries
			// select a parent XSETID column. It also selects PKGRefXSETID, as the driver query
			// does.
			string sqlQuery = @"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, TerritoryCd, BusinessPursuitsTcd, UnderlyingCertInd, NumAutomobiles, NumInexperiencedOperators, NumRecreationalVeh, NumResd, NumRentedDwellings, NumOfficesStudios, NumOBProperties, NumWaterCraft, NumYouthfulOperators, NumLicensedRVs, NumFarmsThresh1, NumFarmsThresh2, NumFarmsThresh3
                FROM XSETPersUmbrella
                WHERE XSETHeaderID = @XSETHeaderID";

			var cmd = new System.Data.SqlClient.SqlCommand(sqlQuery);

			var param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			param.Value = xsetHeaderID;

			using (System.Data.IDataReader rawReader = database.ExecuteReader(cmd))
			{
				// All twenty ordinals are resolved once, before the loop, so each row is read by
				// position rather than by name.
				int ord_XSETID = rawReader.GetOrdinal("XSetID");
				int ord_RefXSETID = rawReader.GetOrdinal("RefXSETID");
				int ord_LinkInd = rawReader.GetOrdinal("LinkInd");
				int ord_PKGRefXSETID = rawReader.GetOrdinal("PKGRefXSETID");
				int ord_TerritoryCd = rawReader.GetOrdinal("TerritoryCd");
				int ord_BusinessPursuitsTcd = rawReader.GetOrdinal("BusinessPursuitsTcd");
				int ord_UnderlyingCertInd = rawReader.GetOrdinal("UnderlyingCertInd");
				int ord_NumAutomobiles = rawReader.GetOrdinal("NumAutomobiles");
				int ord_NumInexperiencedOperators = rawReader.GetOrdinal("NumInexperiencedOperators");
				int ord_NumRecreationalVeh = rawReader.GetOrdinal("NumRecreationalVeh");
				int ord_NumResd = rawReader.GetOrdinal("NumResd");
				int ord_NumRentedDwellings = rawReader.GetOrdinal("NumRentedDwellings");
				int ord_NumOfficesStudios = rawReader.GetOrdinal("NumOfficesStudios");
				int ord_NumOBProperties = rawReader.GetOrdinal("NumOBProperties");
				int ord_NumWaterCraft = rawReader.GetOrdinal("NumWaterCraft");
				int ord_NumYouthfulOperators = rawReader.GetOrdinal("NumYouthfulOperators");
				int ord_NumLicensedRVs = rawReader.GetOrdinal("NumLicensedRVs");
				int ord_NumFarmsThresh1 = rawReader.GetOrdinal("NumFarmsThresh1");
				int ord_NumFarmsThresh2 = rawReader.GetOrdinal("NumFarmsThresh2");
				int ord_NumFarmsThresh3 = rawReader.GetOrdinal("NumFarmsThresh3");
				while (rawReader.Read())
				{
					PersUmbrellaRow row = new PersUmbrellaRow();
					row.XSetID = rawReader.GetInt32(ord_XSETID);
					// RefXSETID, LinkInd and PKGRefXSETID all use the nullable Int32 getter; only
					// XSetID is read with plain GetInt32.
					row.RefXSETID = rawReader.GetNullableInt32(ord_RefXSETID);
					row.LinkInd = rawReader.GetNullableInt32(ord_LinkInd);
					row.PKGRefXSETID = rawReader.GetNullableInt32(ord_PKGRefXSETID);
					row.TerritoryCd = rawReader.GetDefaultableString(ord_TerritoryCd);
					row.BusinessPursuitsTcd = rawReader.GetDefaultableString(ord_BusinessPursuitsTcd);
					row.UnderlyingCertInd = rawReader.GetDefaultableString(ord_UnderlyingCertInd);
					// The thirteen Num columns use the byte getter, so each must be stored in a
					// type that getter reads. A wider column would need a different getter and row
					// field.
					row.NumAutomobiles = rawReader.GetNullableByte(ord_NumAutomobiles);
					row.NumInexperiencedOperators = rawReader.GetNullableByte(ord_NumInexperiencedOperators);
					row.NumRecreationalVeh = rawReader.GetNullableByte(ord_NumRecreationalVeh);
					row.NumResd = rawReader.GetNullableByte(ord_NumResd);
					row.NumRentedDwellings = rawReader.GetNullableByte(ord_NumRentedDwellings);
					row.NumOfficesStudios = rawReader.GetNullableByte(ord_NumOfficesStudios);
					row.NumOBProperties = rawReader.GetNullableByte(ord_NumOBProperties);
					row.NumWaterCraft = rawReader.GetNullableByte(ord_NumWaterCraft);
					row.NumYouthfulOperators = rawReader.GetNullableByte(ord_NumYouthfulOperators);
					row.NumLicensedRVs = rawReader.GetNullableByte(ord_NumLicensedRVs);
					// NumFarmsThresh1 to NumFarmsThresh3 are read as three separate counts;
					// nothing here combines them or checks them against each other.
					row.NumFarmsThresh1 = rawReader.GetNullableByte(ord_NumFarmsThresh1);
					row.NumFarmsThresh2 = rawReader.GetNullableByte(ord_NumFarmsThresh2);
					row.NumFarmsThresh3 = rawReader.GetNullableByte(ord_NumFarmsThresh3);
					table.Add(row);
				}
			}

			// A header with no umbrella records never enters the loop and returns the empty table
			// created at the start.
			return table;
		}
	}
}
