/*
 * Loads the XSETMobileHome rows for one XSet header, mapping 24 columns per record into a
 * MobileHomeRow, and collects them in an XSetTable. These rows carry RefXSETID and PKGRefXSETID
 * links instead of a parent column. Load builds the parameterized query and resolves every ordinal
 * once. It then reads each record in order and returns the table as XSetTableBase.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class MobileHomeLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			XSetTable<MobileHomeRow> result = new XSetTable<MobileHomeRow>();

			// Every column named here needs a matching GetOrdinal call below and an assignment in
			// the loop. Adding or removing a column means changing all three places, or GetOrdinal
			// throws.
			SqlCommand command = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, CookingLocCd, CostNewAmt, DoublewideTrailerInd, Length, MobileHomeInParkInd, ParkEstablishedDt, TrailerHomeSkirtedInd, NumPrmtSpaces, PrmtConnToElectricInd, PrmtConnToPhoneInd, PrmtConnToSewerInd, PrmtConnToWaterInd, PurchasedNewInd, TieDownCd, Width, ConstCd, FoundationCd, LenCOccupied, PurchaseDt, ParkName
                FROM XSETMobileHome
                WHERE XSETHeaderID = @XSETHeaderID");
			// The header ID travels as a typed Int parameter, not as part of the SQL string.
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				// All 24 ordinals are looked up once, so each row is read by position. A misspelt
				// name fails here before the first row is read.
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalRefXSETID = reader.GetOrdinal("RefXSETID");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				int ordinalPKGRefXSETID = reader.GetOrdinal("PKGRefXSETID");
				int ordinalCookingLocCd = reader.GetOrdinal("CookingLocCd");
				int ordinalCostNewAmt = reader.GetOrdinal("CostNewAmt");
				int ordinalDoublewideTrailerInd = reader.GetOrdinal("DoublewideTrailerInd");
				int ordinalLength = reader.GetOrdinal("Length");
				int ordinalMobileHomeInParkInd = reader.GetOrdinal("MobileHomeInParkInd");
				int ordinalParkEstablishedDt = reader.GetOrdinal("ParkEstablishedDt");
				int ordinalTrailerHomeSkirtedInd = reader.GetOrdinal("TrailerHomeSkirtedInd");
				int ordinalNumPrmtSpaces = reader.GetOrdinal("NumPrmtSpaces");
				int ordinalPrmtConnToElectricInd = reader.GetOrdinal("PrmtConnToElectricInd");
				int ordinalPrmtConnToPhoneInd = reader.GetOrdinal("PrmtConnToPhoneInd");
				int ordinalPrmtConnToSewerInd = reader.GetOrdinal("PrmtConnToSewerInd");
				int ordinalPrmtConnToWaterInd = reader.GetOrdinal("PrmtConnToWaterInd");
				int ordinalPurchasedNewInd = reader.GetOrdinal("PurchasedNewInd");
				int ordinalTieDownCd = reader.GetOrdinal("TieDownCd");
				int ordinalWidth = reader.GetOrdinal("Width");
				int ordinalConstCd = reader.GetOrdinal("ConstCd");
				int ordinalFoundationCd = reader.GetOrdinal("FoundationCd");
				int ordinalLenCOccupied = reader.GetOrdinal("LenCOccupied");
				int ordinalPurchaseDt = reader.GetOrdinal("PurchaseDt");
				int ordinalParkName = reader.GetOrdinal("ParkName");

				while(reader.Read())
				{
					MobileHomeRow row = new MobileHomeRow();

					// XSetID is read with plain GetInt32 and must never be NULL, unlike every
					// other column in this table.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.RefXSETID = reader.GetNullableInt32( ordinalRefXSETID );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					// RefXSETID and PKGRefXSETID are separate nullable ints, and nothing here
					// checks one against the other.
					row.PKGRefXSETID = reader.GetNullableInt32( ordinalPKGRefXSETID );
					row.CookingLocCd = reader.GetDefaultableString( ordinalCookingLocCd );
					// CostNewAmt and Length are read as decimals, while Width and LenCOccupied are
					// read as ints. Each row property's type must match its getter for the
					// assignment to compile.
					row.CostNewAmt = reader.GetNullableDecimal( ordinalCostNewAmt );
					row.DoublewideTrailerInd = reader.GetDefaultableString( ordinalDoublewideTrailerInd );
					row.Length = reader.GetNullableDecimal( ordinalLength );
					row.MobileHomeInParkInd = reader.GetDefaultableString( ordinalMobileHomeInParkInd );
					row.ParkEstablishedDt = reader.GetNullableDateTime( ordinalParkEstablishedDt );
					row.TrailerHomeSkirtedInd = reader.GetDefaultableString( ordinalTrailerHomeSkirtedInd );
					// NumPrmtSpaces is an int, but the four PrmtConnTo flags that follow come back
					// as strings.
					row.NumPrmtSpaces = reader.GetNullableInt32( ordinalNumPrmtSpaces );
					row.PrmtConnToElectricInd = reader.GetDefaultableString( ordinalPrmtConnToElectricInd );
					row.PrmtConnToPhoneInd = reader.GetDefaultableString( ordinalPrmtConnToPhoneInd );
					row.PrmtConnToSewerInd = reader.GetDefaultableString( ordinalPrmtConnToSewerInd );
					row.PrmtConnToWaterInd = reader.GetDefaultableString( ordinalPrmtConnToWaterInd );
					row.PurchasedNewInd = reader.GetDefaultableString( ordinalPurchasedNewInd );
					row.TieDownCd = reader.GetDefaultableString( ordinalTieDownCd );
					row.Width = reader.GetNullableInt32( ordinalWidth );
					row.ConstCd = reader.GetDefaultableString( ordinalConstCd );
					row.FoundationCd = reader.GetDefaultableString( ordinalFoundationCd );
					row.LenCOccupied = reader.GetNullableInt32( ordinalLenCOccupied );
					row.PurchaseDt = reader.GetNullableDateTime( ordinalPurchaseDt );
					row.ParkName = reader.GetDefaultableString( ordinalParkName );

					// Rows are added in the order the reader yields them; the query has no ORDER
					// BY.
					result.Add(row);
				}
			}

			// A header with no mobile home records gets an empty table back.
			return result;
		}
	}
}
