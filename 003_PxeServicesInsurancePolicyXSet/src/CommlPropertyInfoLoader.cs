/*
 * Loads all XSETCommlPropertyInfo rows for one XSet header into a typed table of
 * CommlPropertyInfoRow objects. Load sends one SELECT listing every mapped column through the
 * supplied CDatabase and resolves each column's ordinal once against the open reader. It then
 * walks the result, copying each column into the same-named row field through a helper picked for
 * that field's type. Rows are appended in the order the reader yields them, and a header with no
 * rows gives an empty table. Adding a field means changing three places that must agree: the
 * SELECT list, the ordinal lookup and the assignment.
 */
using System.Data;
using PxeServices;

using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlPropertyInfoLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// All state lives in locals created per call, so repeated calls for different header IDs
        /// do not affect one another.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommlPropertyInfoRow> table = new XSetTable<CommlPropertyInfoRow>();
			// The column list spans two lines of one verbatim string, and the leading comma on the
			// second line continues that list. A field added on either line must keep the commas
			// balanced, or the statement no longer parses.
			SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, FixedId, BusinessType, SubjectInsCd, ValuationCd, ItemDesc, ItemValAmt, AgreedValInd, ClsSpecificRtCd, ISOTELIDNo, ClsCd, FlrArea, ManufacturingArea, MercantileArea, BusinessITBCd, InventoryAcctMethodCd, AnnGrsRcptAmt, AnnNetRcptAmt, RecoveryEffDt, RecoveryExpDt, RecoveryStartTime, RecoveryEndTime, RecoveryDurationPeriod
		                                    , InsToValPct, BilLostPeriodEffDt, BilLostPeriodExpDt, BilLostDurationPeriod, LeaseEffDt, LeaseExpDt, NumUnits, InterestRtPct, GrsLHIAmt, BlanketNo, ValRptInd, EffDt, Rate, PremAmt, CoInsPct, NumDays, InflationGuardPct, BlanketCovInd, SOICd1, SOICd2, SOICd3, NumValFmtCd, NumVal, BOPClsCd, BusinessTCd, BroadFormInd, LimitedFormInd
                                        FROM XSETCommlPropertyInfo
                                        WHERE XSETHeaderID = @XSETHeaderID");

            // Only rows whose XSETHeaderID equals the bound Int parameter are selected. That
            // column is not in the SELECT list and is not copied onto the row.
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            
            // The using block disposes the reader both when the loop finishes and when any mapping
            // line throws, so an early failure does not leave it open.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                
                // Ordinals are looked up by name once, before any Read call, so the per-row code
                // indexes by position. Reordering the SELECT list therefore leaves the mapping
                // unchanged, but a column dropped from it fails here.
                int XSetIDOrdinal = reader.GetOrdinal("XSetID");
                int RefXSETIDOrdinal = reader.GetOrdinal("RefXSETID");
                int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                int PKGRefXSETIDOrdinal = reader.GetOrdinal("PKGRefXSETID");
                int FixedIdOrdinal = reader.GetOrdinal("FixedId");
                int BusinessTypeOrdinal = reader.GetOrdinal("BusinessType");
                int SubjectInsCdOrdinal = reader.GetOrdinal("SubjectInsCd");
                int ValuationCdOrdinal = reader.GetOrdinal("ValuationCd");
                int ItemDescOrdinal = reader.GetOrdinal("ItemDesc");
                int ItemValAmtOrdinal = reader.GetOrdinal("ItemValAmt");
                int AgreedValIndOrdinal = reader.GetOrdinal("AgreedValInd");
                int ClsSpecificRtCdOrdinal = reader.GetOrdinal("ClsSpecificRtCd");
                int ISOTELIDNoOrdinal = reader.GetOrdinal("ISOTELIDNo");
                int ClsCdOrdinal = reader.GetOrdinal("ClsCd");
                int FlrAreaOrdinal = reader.GetOrdinal("FlrArea");
                int ManufacturingAreaOrdinal = reader.GetOrdinal("ManufacturingArea");
                int MercantileAreaOrdinal = reader.GetOrdinal("MercantileArea");
                int BusinessITBCdOrdinal = reader.GetOrdinal("BusinessITBCd");
                int InventoryAcctMethodCdOrdinal = reader.GetOrdinal("InventoryAcctMethodCd");
                int AnnGrsRcptAmtOrdinal = reader.GetOrdinal("AnnGrsRcptAmt");
                int AnnNetRcptAmtOrdinal = reader.GetOrdinal("AnnNetRcptAmt");
                // The Recovery and BilLost date pairs each have a separate duration period column,
                // and all of them are read independently. This loader neither derives one from the
                // others nor checks that an effective date precedes its expiry.
                int RecoveryEffDtOrdinal = reader.GetOrdinal("RecoveryEffDt");
                int RecoveryExpDtOrdinal = reader.GetOrdinal("RecoveryExpDt");
                int RecoveryStartTimeOrdinal = reader.GetOrdinal("RecoveryStartTime");
                int RecoveryEndTimeOrdinal = reader.GetOrdinal("RecoveryEndTime");
                int RecoveryDurationPeriodOrdinal = reader.GetOrdinal("RecoveryDurationPeriod");
                int InsToValPctOrdinal = reader.GetOrdinal("InsToValPct");
                int BilLostPeriodEffDtOrdinal = reader.GetOrdinal("BilLostPeriodEffDt");
                int BilLostPeriodExpDtOrdinal = reader.GetOrdinal("BilLostPeriodExpDt");
                int BilLostDurationPeriodOrdinal = reader.GetOrdinal("BilLostDurationPeriod");
                int LeaseEffDtOrdinal = reader.GetOrdinal("LeaseEffDt");
                int LeaseExpDtOrdinal = reader.GetOrdinal("LeaseExpDt");
                int NumUnitsOrdinal = reader.GetOrdinal("NumUnits");
                int InterestRtPctOrdinal = reader.GetOrdinal("InterestRtPct");
                int GrsLHIAmtOrdinal = reader.GetOrdinal("GrsLHIAmt");
                int BlanketNoOrdinal = reader.GetOrdinal("BlanketNo");
                int ValRptIndOrdinal = reader.GetOrdinal("ValRptInd");
                int EffDtOrdinal = reader.GetOrdinal("EffDt");
                int RateOrdinal = reader.GetOrdinal("Rate");
                int PremAmtOrdinal = reader.GetOrdinal("PremAmt");
                int CoInsPctOrdinal = reader.GetOrdinal("CoInsPct");
                int NumDaysOrdinal = reader.GetOrdinal("NumDays");
                int InflationGuardPctOrdinal = reader.GetOrdinal("InflationGuardPct");
                int BlanketCovIndOrdinal = reader.GetOrdinal("BlanketCovInd");
                int SOICd1Ordinal = reader.GetOrdinal("SOICd1");
                int SOICd2Ordinal = reader.GetOrdinal("SOICd2");
                int SOICd3Ordinal = reader.GetOrdinal("SOICd3");
                int NumValFmtCdOrdinal = reader.GetOrdinal("NumValFmtCd");
                int NumValOrdinal = reader.GetOrdinal("NumVal");
                int BOPClsCdOrdinal = reader.GetOrdinal("BOPClsCd");
                int BusinessTCdOrdinal = reader.GetOrdinal("BusinessTCd");
                int BroadFormIndOrdinal = reader.GetOrdinal("BroadFormInd");
                int LimitedFormIndOrdinal = reader.GetOrdinal("LimitedFormInd");

                // Each Read advances to the next record. A header with no matching rows skips the
                // loop entirely, and duplicate records are not merged: each becomes its own row.
                while (reader.Read())
                {
                    CommlPropertyInfoRow row = new CommlPropertyInfoRow();

                    // XSetID alone is read with the plain GetInt32. Every other column goes
                    // through a Nullable or Defaultable helper that matches its field type.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.RefXSETID = reader.GetNullableInt32(RefXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.PKGRefXSETID = reader.GetNullableInt32(PKGRefXSETIDOrdinal);
                    row.FixedId = reader.GetDefaultableString(FixedIdOrdinal);
                    row.BusinessType = reader.GetDefaultableString(BusinessTypeOrdinal);
                    row.SubjectInsCd = reader.GetDefaultableString(SubjectInsCdOrdinal);
                    row.ValuationCd = reader.GetDefaultableString(ValuationCdOrdinal);
                    row.ItemDesc = reader.GetDefaultableString(ItemDescOrdinal);
                    row.ItemValAmt = reader.GetNullableDecimal(ItemValAmtOrdinal);
                    row.AgreedValInd = reader.GetDefaultableString(AgreedValIndOrdinal);
                    row.ClsSpecificRtCd = reader.GetDefaultableString(ClsSpecificRtCdOrdinal);
                    row.ISOTELIDNo = reader.GetDefaultableString(ISOTELIDNoOrdinal);
                    row.ClsCd = reader.GetDefaultableString(ClsCdOrdinal);
                    // The three area columns are mapped as Int32, while amount and percentage
                    // columns such as ItemValAmt and CoInsPct use the decimal helper.
                    row.FlrArea = reader.GetNullableInt32(FlrAreaOrdinal);
                    row.ManufacturingArea = reader.GetNullableInt32(ManufacturingAreaOrdinal);
                    row.MercantileArea = reader.GetNullableInt32(MercantileAreaOrdinal);
                    row.BusinessITBCd = reader.GetDefaultableString(BusinessITBCdOrdinal);
                    row.InventoryAcctMethodCd = reader.GetDefaultableString(InventoryAcctMethodCdOrdinal);
                    row.AnnGrsRcptAmt = reader.GetNullableDecimal(AnnGrsRcptAmtOrdinal);
                    row.AnnNetRcptAmt = reader.GetNullableDecimal(AnnNetRcptAmtOrdinal);
                    row.RecoveryEffDt = reader.GetNullableDateTime(RecoveryEffDtOrdinal);
                    row.RecoveryExpDt = reader.GetNullableDateTime(RecoveryExpDtOrdinal);
                    // RecoveryStartTime and RecoveryEndTime are kept as strings rather than dates,
                    // so any interpretation of these times is left to whatever reads the row.
                    row.RecoveryStartTime = reader.GetDefaultableString(RecoveryStartTimeOrdinal);
                    row.RecoveryEndTime = reader.GetDefaultableString(RecoveryEndTimeOrdinal);
                    row.RecoveryDurationPeriod = reader.GetNullableInt32(RecoveryDurationPeriodOrdinal);
                    row.InsToValPct = reader.GetNullableDecimal(InsToValPctOrdinal);
                    row.BilLostPeriodEffDt = reader.GetNullableDateTime(BilLostPeriodEffDtOrdinal);
                    row.BilLostPeriodExpDt = reader.GetNullableDateTime(BilLostPeriodExpDtOrdinal);
                    row.BilLostDurationPeriod = reader.GetNullableInt32(BilLostDurationPeriodOrdinal);
                    row.LeaseEffDt = reader.GetNullableDateTime(LeaseEffDtOrdinal);
                    row.LeaseExpDt = reader.GetNullableDateTime(LeaseExpDtOrdinal);
                    row.NumUnits = reader.GetNullableInt32(NumUnitsOrdinal);
                    row.InterestRtPct = reader.GetNullableDecimal(InterestRtPctOrdinal);
                    row.GrsLHIAmt = reader.GetNullableDecimal(GrsLHIAmtOrdinal);
                    row.BlanketNo = reader.GetNullableInt32(BlanketNoOrdinal);
                    row.ValRptInd = reader.GetDefaultableString(ValRptIndOrdinal);
                    row.EffDt = reader.GetNullableDateTime(EffDtOrdinal);
                    row.Rate = reader.GetNullableDecimal(RateOrdinal);
                    row.PremAmt = reader.GetNullableDecimal(PremAmtOrdinal);
                    row.CoInsPct = reader.GetNullableDecimal(CoInsPctOrdinal);
                    // NumDays is the only column in this mapping read through the Int16 helper;
                    // other counts such as NumUnits and RecoveryDurationPeriod use Int32.
                    row.NumDays = reader.GetNullableInt16(NumDaysOrdinal);
                    row.InflationGuardPct = reader.GetNullableDecimal(InflationGuardPctOrdinal);
                    row.BlanketCovInd = reader.GetDefaultableString(BlanketCovIndOrdinal);
                    // The three SOI codes are held in three separate string fields, one per
                    // column, rather than in a collection.
                    row.SOICd1 = reader.GetDefaultableString(SOICd1Ordinal);
                    row.SOICd2 = reader.GetDefaultableString(SOICd2Ordinal);
                    row.SOICd3 = reader.GetDefaultableString(SOICd3Ordinal);
                    // NumValFmtCd and NumVal are copied as a separate string and decimal; no
                    // formatting is applied to NumVal here.
                    row.NumValFmtCd = reader.GetDefaultableString(NumValFmtCdOrdinal);
                    row.NumVal = reader.GetNullableDecimal(NumValOrdinal);
                    row.BOPClsCd = reader.GetDefaultableString(BOPClsCdOrdinal);
                    row.BusinessTCd = reader.GetDefaultableString(BusinessTCdOrdinal);
                    row.BroadFormInd = reader.GetDefaultableString(BroadFormIndOrdinal);
                    row.LimitedFormInd = reader.GetDefaultableString(LimitedFormIndOrdinal);

                    table.Add(row);
                }
            }
                
            // The table is returned as the XSetTableBase declared by the override and holds the
            // rows in reader order.
            return table;
        }
    }
}
