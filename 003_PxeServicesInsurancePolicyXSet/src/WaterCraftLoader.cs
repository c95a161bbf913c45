/*
 * Loads every watercraft record stored under one XSet header into a typed in-memory table. Load
 * runs a single parameterized SELECT against XSETWaterCraft through the supplied CDatabase. It
 * looks up each column's position once, then turns every returned record into a WaterCraftRow and
 * appends it to an XSetTable<WaterCraftRow>. That table is handed back as the XSetTableBase the
 * loader base class declares.
 */
namespace PxeServices.Insurance.Policy.XSet
{
	using SISNetUtilities;

	/// <summary>
	/// Adding a column means editing three places together: the SELECT list, the ordinal lookups
	/// and the row initializer.
	/// </summary>
	public class WaterCraftLoader : XSetTableLoaderBase
	{
        /// <summary>
        /// xsetHeaderID is the only filter. A header with no watercraft records gives an empty
        /// table rather than null, because the table is created before the query and returned
        /// unchanged when Read finds nothing.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
            var xsetWaterCraftTable = new XSetTable<WaterCraftRow>();
			// The column order fixes the ordinals resolved below, so XSetID is position 0 and
			// WaterSkiInd, the last of the 38 columns, is position 37. With no ORDER BY, rows
			// reach the table in whatever order the server returns them. The embedded line breaks
			// are only whitespace to SQL.
			var sql = "SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, CompanyBoatNo, WaterUnitTcd, EquipmentTcd, NumUnits, CostNewAmt, PurchasePriceAmt, PurchaseDt, PresentValAmt, Length, Speed, WatersNavigatedCd, HorsePower, HullDesignTcd, HullMaterialTcd, NameBoat, NumOperatorsUnder21Yrs, NavigateBegin, NavigateEnd, LayUpDuration, LayUpTcd, NumBeds, FuelTankCd, PropulsionTcd, FuelTcd, WeightCapacity, WeightCapacityUnitCd, NumTrailerAxels, OtherPowerType, OtherHullType, AgencyBoatNo, FixedId, PrevLocNo, TerritoryCd, WaterSkiInd\r\n                FROM XSETWaterCraft\r\n                WHERE XSETHeaderID = @XSETHeaderID";
			var cmd = new System.Data.SqlClient.SqlCommand(sql);
			// The header ID is bound as an Int parameter rather than spliced into the SQL text, so
			// the statement text is identical for every header.
			var XSETHeaderIDSqlParamater = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
			XSETHeaderIDSqlParamater.Value = xsetHeaderID;
            // The using block disposes the reader both when the loop ends and when a getter
            // throws; in the throwing case the partly filled table is never returned.
            using (var reader = database.ExecuteReader(cmd))
			{
				// Ordinals are looked up by name once, before the first Read, so each row is read
				// by position. Every name here must match one in the SELECT list.
				int XSetIDOrdinal = reader.GetOrdinal("XSetID");
				int RefXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
				int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
				int PKGRefXSETIDOrdinal = reader.GetOrdinal("PKGRefXSETID");
				int CompanyBoatNoOrdinal = reader.GetOrdinal("CompanyBoatNo");
				int WaterUnitTcdOrdinal = reader.GetOrdinal("WaterUnitTcd");
				int EquipmentTcdOrdinal = reader.GetOrdinal("EquipmentTcd");
				int NumUnitsOrdinal = reader.GetOrdinal("NumUnits");
				int CostNewAmtOrdinal = reader.GetOrdinal("CostNewAmt");
				int PurchasePriceAmtOrdinal = reader.GetOrdinal("PurchasePriceAmt");
				int PurchaseDtOrdinal = reader.GetOrdinal("PurchaseDt");
				int PresentValAmtOrdinal = reader.GetOrdinal("PresentValAmt");
				int LengthOrdinal = reader.GetOrdinal("Length");
				int SpeedOrdinal = reader.GetOrdinal("Speed");
				int WatersNavigatedCdOrdinal = reader.GetOrdinal("WatersNavigatedCd");
				int HorsePowerOrdinal = reader.GetOrdinal("HorsePower");
				int HullDesignTcdOrdinal = reader.GetOrdinal("HullDesignTcd");
				int HullMaterialTcdOrdinal = reader.GetOrdinal("HullMaterialTcd");
				int NameBoatOrdinal = reader.GetOrdinal("NameBoat");
				int NumOperatorsUnder21YrsOrdinal = reader.GetOrdinal("NumOperatorsUnder21Yrs");
				int NavigateBeginOrdinal = reader.GetOrdinal("NavigateBegin");
				int NavigateEndOrdinal = reader.GetOrdinal("NavigateEnd");
				int LayUpDurationOrdinal = reader.GetOrdinal("LayUpDuration");
				int LayUpTcdOrdinal = reader.GetOrdinal("LayUpTcd");
				int NumBedsOrdinal = reader.GetOrdinal("NumBeds");
				int FuelTankCdOrdinal = reader.GetOrdinal("FuelTankCd");
				int PropulsionTcdOrdinal = reader.GetOrdinal("PropulsionTcd");
				int FuelTcdOrdinal = reader.GetOrdinal("FuelTcd");
				int WeightCapacityOrdinal = reader.GetOrdinal("WeightCapacity");
				int WeightCapacityUnitCdOrdinal = reader.GetOrdinal("WeightCapacityUnitCd");
				int NumTrailerAxelsOrdinal = reader.GetOrdinal("NumTrailerAxels");
				int OtherPowerTypeOrdinal = reader.GetOrdinal("OtherPowerType");
				int OtherHullTypeOrdinal = reader.GetOrdinal("OtherHullType");
				int AgencyBoatNoOrdinal = reader.GetOrdinal("AgencyBoatNo");
				int FixedIdOrdinal = reader.GetOrdinal("FixedId");
				int PrevLocNoOrdinal = reader.GetOrdinal("PrevLocNo");
				int TerritoryCdOrdinal = reader.GetOrdinal("TerritoryCd");
				int WaterSkiIndOrdinal = reader.GetOrdinal("WaterSkiInd");
				
				while (reader.Read())
				{
					// XSetID is the only column read with the plain GetInt32; every other column
					// goes through a nullable or defaultable helper chosen by its stored type. For
					// example, CompanyBoatNo, AgencyBoatNo and PrevLocNo use the Int16 variant,
					// while Length, HorsePower and WeightCapacity are decimals, so a column type
					// change needs its getter changed here.
					var row = new WaterCraftRow
					{
						XSetID = reader.GetInt32(XSetIDOrdinal),
						RefXSETID = reader.GetNullableInt32(RefXSETIDOrdinal),
						LinkInd = reader.GetNullableInt32(LinkIndOrdinal),
						PKGRefXSETID = reader.GetNullableInt32(PKGRefXSETIDOrdinal),
						CompanyBoatNo = reader.GetNullableInt16(CompanyBoatNoOrdinal),
						WaterUnitTcd = reader.GetDefaultableString(WaterUnitTcdOrdinal),
						EquipmentTcd = reader.GetDefaultableString(EquipmentTcdOrdinal),
						NumUnits = reader.GetNullableInt32(NumUnitsOrdinal),
						CostNewAmt = reader.GetNullableDecimal(CostNewAmtOrdinal),
						PurchasePriceAmt = reader.GetNullableDecimal(PurchasePriceAmtOrdinal),
						PurchaseDt = reader.GetNullableDateTime(PurchaseDtOrdinal),
						PresentValAmt = reader.GetNullableDecimal(PresentValAmtOrdinal),
						Length = reader.GetNullableDecimal(LengthOrdinal),
						Speed = reader.GetNullableInt32(SpeedOrdinal),
						WatersNavigatedCd = reader.GetDefaultableString(WatersNavigatedCdOrdinal),
						HorsePower = reader.GetNullableDecimal(HorsePowerOrdinal),
						HullDesignTcd = reader.GetDefaultableString(HullDesignTcdOrdinal),
						HullMaterialTcd = reader.GetDefaultableString(HullMaterialTcdOrdinal),
						NameBoat = reader.GetDefaultableString(NameBoatOrdinal),
						NumOperatorsUnder21Yrs = reader.GetNullableInt32(NumOperatorsUnder21YrsOrdinal),
						NavigateBegin = reader.GetDefaultableString(NavigateBeginOrdinal),
						NavigateEnd = reader.GetDefaultableString(NavigateEndOrdinal),
						LayUpDuration = reader.GetNullableInt32(LayUpDurationOrdinal),
						LayUpTcd = reader.GetDefaultableString(LayUpTcdOrdinal),
						NumBeds = reader.GetNullableInt32(NumBedsOrdinal),
						FuelTankCd = reader.GetDefaultableString(FuelTankCdOrdinal),
						PropulsionTcd = reader.GetDefaultableString(PropulsionTcdOrdinal),
						FuelTcd = reader.GetDefaultableString(FuelTcdOrdinal),
						WeightCapacity = reader.GetNullableDecimal(WeightCapacityOrdinal),
						WeightCapacityUnitCd = reader.GetDefaultableString(WeightCapacityUnitCdOrdinal),
						NumTrailerAxels = reader.GetNullableInt32(NumTrailerAxelsOrdinal),
						OtherPowerType = reader.GetDefaultableString(OtherPowerTypeOrdinal),
						OtherHullType = reader.GetDefaultableString(OtherHullTypeOrdinal),
						AgencyBoatNo = reader.GetNullableInt16(AgencyBoatNoOrdinal),
						FixedId = reader.GetDefaultableString(FixedIdOrdinal),
						PrevLocNo = reader.GetNullableInt16(PrevLocNoOrdinal),
						TerritoryCd = reader.GetDefaultableString(TerritoryCdOrdinal),
						WaterSkiInd = reader.GetDefaultableString(WaterSkiIndOrdinal)
					};
                    // Rows are appended in read order, and nothing checks for repeated XSetID
                    // values.
                    xsetWaterCraftTable.Add(row);
				}
			}
			
            return xsetWaterCraftTable;
		}

	}
}
