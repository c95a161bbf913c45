/*
 * Loads every XSETCommlVehSupplement row belonging to one XSET header into a typed in-memory
 * table. Load sends a parameterized SELECT through the supplied CDatabase and looks up each
 * column's ordinal once. It then copies every record, field by field, into a new
 * CommlVehSupplementRow and appends it. The filled table is handed back as the XSetTableBase the
 * base loader declares. Nothing is kept on the loader between calls, and each Load opens and
 * closes its own reader.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data.SqlClient;
    using SISNetUtilities;

    /// <summary>
    /// Declares no fields of its own, so repeated Load calls for different header IDs share no
    /// state here.
    /// </summary>
    public class CommlVehSupplementLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns only the rows whose XSETHeaderID equals xsetHeaderID. When none match, the loop
        /// never runs and an empty table comes back, not null. An exception from the query or from
        /// any getter propagates to the caller, and no partial table is returned.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommlVehSupplementRow> table = new XSetTable<CommlVehSupplementRow>();

            // Every name in this SELECT list must also appear in a GetOrdinal call below, and the
            // reverse. The order of the list doesn't matter to the mapping. A name dropped from
            // it, though, makes GetOrdinal throw before the first row is read.
            SqlCommand command = new SqlCommand(
                @"SELECT XSetID, ParentXSETID, LinkInd, AnnLeaseRcptAmt, PresentValAmt, PurchaseDt, FarmRanchInd, FarZoneCd, FinancedAmt, FleetInd, GrsVOCWeight, LeasedToName, LeasedAmt, LenVehLeased, MotorCarrierActInd, NearZoneCd, NewVehInd, OptionCd, PrimaryClsCd, PrimaryRtgFacLiab, PrimaryRFPDamage, RadiusUse, RtgCdtCd, SeatingCapacity, SndClsCd, SndRtgFac, SelfPropelledVehInd, SpecialClsCd, SpecialUseCd, UseLeasedVehDesc, VehAlteredInd, VehLeasedCd, VehUseCd, ZoneCombinationCd, ReplacedVIN, DMVTransactionCd, VehTcd, TaxCd, TaxTcd, NumDaysDrvPerWeek, HorsePower
                FROM XSETCommlVehSupplement
                WHERE XSETHeaderID = @XSETHeaderID");

            // The header ID travels as a typed Int parameter instead of being spliced into the SQL
            // text, so its value can't change the statement.
            SqlParameter paramXSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            paramXSETHeaderID.Value = xsetHeaderID;

            // The using block closes the reader even if a getter throws partway through a row.
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                // Ordinals are resolved once per query rather than once per row, so the loop below
                // reads by index without repeating a name search of the result schema.
                int xsetIDColumnOrdinal = reader.GetOrdinal("XSetID");
                int parentXSETIDColumnOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndColumnOrdinal = reader.GetOrdinal("LinkInd");
                int annLeaseRcptAmtColumnOrdinal = reader.GetOrdinal("AnnLeaseRcptAmt");
                int presentValAmtColumnOrdinal = reader.GetOrdinal("PresentValAmt");
                int purchaseDtColumnOrdinal = reader.GetOrdinal("PurchaseDt");
                int farmRanchIndColumnOrdinal = reader.GetOrdinal("FarmRanchInd");
                int farZoneCdColumnOrdinal = reader.GetOrdinal("FarZoneCd");
                int financedAmtColumnOrdinal = reader.GetOrdinal("FinancedAmt");
                int fleetIndColumnOrdinal = reader.GetOrdinal("FleetInd");
                int grsVOCWeightColumnOrdinal = reader.GetOrdinal("GrsVOCWeight");
                int leasedToNameColumnOrdinal = reader.GetOrdinal("LeasedToName");
                int leasedAmtColumnOrdinal = reader.GetOrdinal("LeasedAmt");
                int lenVehLeasedColumnOrdinal = reader.GetOrdinal("LenVehLeased");
                int motorCarrierActIndColumnOrdinal = reader.GetOrdinal("MotorCarrierActInd");
                int nearZoneCdColumnOrdinal = reader.GetOrdinal("NearZoneCd");
                int newVehIndColumnOrdinal = reader.GetOrdinal("NewVehInd");
                int optionCdColumnOrdinal = reader.GetOrdinal("OptionCd");
                int primaryClsCdColumnOrdinal = reader.GetOrdinal("PrimaryClsCd");
                int primaryRtgFacLiabColumnOrdinal = reader.GetOrdinal("PrimaryRtgFacLiab");
                int primaryRFPDamageColumnOrdinal = reader.GetOrdinal("PrimaryRFPDamage");
                int radiusUseColumnOrdinal = reader.GetOrdinal("RadiusUse");
                int rtgCdtCdColumnOrdinal = reader.GetOrdinal("RtgCdtCd");
                int seatingCapacityColumnOrdinal = reader.GetOrdinal("SeatingCapacity");
                int sndClsCdColumnOrdinal = reader.GetOrdinal("SndClsCd");
                int sndRtgFacColumnOrdinal = reader.GetOrdinal("SndRtgFac");
                int selfPropelledVehIndColumnOrdinal = reader.GetOrdinal("SelfPropelledVehInd");
                int specialClsCdColumnOrdinal = reader.GetOrdinal("SpecialClsCd");
                int specialUseCdColumnOrdinal = reader.GetOrdinal("SpecialUseCd");
                int useLeasedVehDescColumnOrdinal = reader.GetOrdinal("UseLeasedVehDesc");
                int vehAlteredIndColumnOrdinal = reader.GetOrdinal("VehAlteredInd");
                int vehLeasedCdColumnOrdinal = reader.GetOrdinal("VehLeasedCd");
                int vehUseCdColumnOrdinal = reader.GetOrdinal("VehUseCd");
                int zoneCombinationCdColumnOrdinal = reader.GetOrdinal("ZoneCombinationCd");
                int replacedVINColumnOrdinal = reader.GetOrdinal("ReplacedVIN");
                int dMVTransactionCdColumnOrdinal = reader.GetOrdinal("DMVTransactionCd");
                int vehTcdColumnOrdinal = reader.GetOrdinal("VehTcd");
                int taxCdColumnOrdinal = reader.GetOrdinal("TaxCd");
                int taxTcdColumnOrdinal = reader.GetOrdinal("TaxTcd");
                int numDaysDrvPerWeekColumnOrdinal = reader.GetOrdinal("NumDaysDrvPerWeek");
                int horsePowerColumnOrdinal = reader.GetOrdinal("HorsePower");

                // One pass per record. Rows are appended in whatever order the server returns
                // them, since the query has no ORDER BY.
                while (reader.Read())
                {
                    CommlVehSupplementRow row = new CommlVehSupplementRow();
                    // XSetID is the only column read with the plain GetInt32, so it is treated as
                    // always present. Standard ADO.NET readers throw on a NULL there instead of
                    // returning an empty value.
                    row.XSetID = reader.GetInt32(xsetIDColumnOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDColumnOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndColumnOrdinal);
                    row.AnnLeaseRcptAmt = reader.GetNullableDecimal(annLeaseRcptAmtColumnOrdinal);
                    row.PresentValAmt = reader.GetNullableDecimal(presentValAmtColumnOrdinal);
                    row.PurchaseDt = reader.GetNullableDateTime(purchaseDtColumnOrdinal);
                    // Indicator and code columns (names ending in Ind or Cd) go through
                    // GetDefaultableString, so their values reach the row as text rather than as
                    // booleans or numbers.
                    row.FarmRanchInd = reader.GetDefaultableString(farmRanchIndColumnOrdinal);
                    row.FarZoneCd = reader.GetDefaultableString(farZoneCdColumnOrdinal);
                    row.FinancedAmt = reader.GetNullableDecimal(financedAmtColumnOrdinal);
                    row.FleetInd = reader.GetDefaultableString(fleetIndColumnOrdinal);
                    row.GrsVOCWeight = reader.GetNullableInt32(grsVOCWeightColumnOrdinal);
                    row.LeasedToName = reader.GetDefaultableString(leasedToNameColumnOrdinal);
                    row.LeasedAmt = reader.GetNullableDecimal(leasedAmtColumnOrdinal);
                    row.LenVehLeased = reader.GetNullableInt32(lenVehLeasedColumnOrdinal);
                    row.MotorCarrierActInd = reader.GetDefaultableString(motorCarrierActIndColumnOrdinal);
                    row.NearZoneCd = reader.GetDefaultableString(nearZoneCdColumnOrdinal);
                    row.NewVehInd = reader.GetDefaultableString(newVehIndColumnOrdinal);
                    row.OptionCd = reader.GetDefaultableString(optionCdColumnOrdinal);
                    row.PrimaryClsCd = reader.GetDefaultableString(primaryClsCdColumnOrdinal);
                    row.PrimaryRtgFacLiab = reader.GetNullableDecimal(primaryRtgFacLiabColumnOrdinal);
                    row.PrimaryRFPDamage = reader.GetNullableDecimal(primaryRFPDamageColumnOrdinal);
                    row.RadiusUse = reader.GetNullableInt32(radiusUseColumnOrdinal);
                    row.RtgCdtCd = reader.GetDefaultableString(rtgCdtCdColumnOrdinal);
                    row.SeatingCapacity = reader.GetNullableInt32(seatingCapacityColumnOrdinal);
                    row.SndClsCd = reader.GetDefaultableString(sndClsCdColumnOrdinal);
                    row.SndRtgFac = reader.GetNullableDecimal(sndRtgFacColumnOrdinal);
                    row.SelfPropelledVehInd = reader.GetDefaultableString(selfPropelledVehIndColumnOrdinal);
                    row.SpecialClsCd = reader.GetDefaultableString(specialClsCdColumnOrdinal);
                    row.SpecialUseCd = reader.GetDefaultableString(specialUseCdColumnOrdinal);
                    row.UseLeasedVehDesc = reader.GetDefaultableString(useLeasedVehDescColumnOrdinal);
                    row.VehAlteredInd = reader.GetDefaultableString(vehAlteredIndColumnOrdinal);
                    row.VehLeasedCd = reader.GetDefaultableString(vehLeasedCdColumnOrdinal);
                    row.VehUseCd = reader.GetDefaultableString(vehUseCdColumnOrdinal);
                    // ZoneCombinationCd ends in Cd, yet it is read as a nullable Int32. The getter
                    // follows the column's data, not its name.
                    row.ZoneCombinationCd = reader.GetNullableInt32(zoneCombinationCdColumnOrdinal);
                    row.ReplacedVIN = reader.GetDefaultableString(replacedVINColumnOrdinal);
                    row.DMVTransactionCd = reader.GetDefaultableString(dMVTransactionCdColumnOrdinal);
                    row.VehTcd = reader.GetDefaultableString(vehTcdColumnOrdinal);
                    row.TaxCd = reader.GetDefaultableString(taxCdColumnOrdinal);
                    row.TaxTcd = reader.GetDefaultableString(taxTcdColumnOrdinal);
                    // NumDaysDrvPerWeek uses the byte getter, so it holds 0 to 255, and HorsePower
                    // uses the Int16 getter. The row property has to accept the getter's return
                    // type, so changing a column's width means changing the getter and the
                    // property together.
                    row.NumDaysDrvPerWeek = reader.GetNullableByte(numDaysDrvPerWeekColumnOrdinal);
                    row.HorsePower = reader.GetNullableInt16(horsePowerColumnOrdinal);
                    // A row is added only after all its fields are set. If any getter throws, that
                    // row and every later one are left out, and the whole Load fails.
                    table.Add(row);
                }
            }

            // Returned after the using block has closed the reader, so the caller gets a fully
            // read table.
            return table;

        }
    }
}
