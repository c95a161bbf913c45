/*
 * Reads every XSETCommlSubLocation row that belongs to one XSet header and returns the rows as a
 * typed table. Load builds a single parameterized SELECT filtered by the header ID and runs it
 * through the supplied CDatabase. It resolves each column's ordinal once, then maps every record
 * into a new CommlSubLocationRow, using a reader helper chosen for each column's type. Rows are
 * appended in the order the reader yields them. No state is kept between calls: each call issues
 * its own query and builds a fresh table.
 */
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Loader for the sub-location XSet table; it overrides the base Load so callers can load this
    /// table through XSetTableLoaderBase in the same way as the other XSet tables.
    /// </summary>
    public class CommlSubLocationLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns an XSetTable&lt;CommlSubLocationRow&gt; typed as XSetTableBase, so a caller that
        /// needs the row type must treat the result as that generic table.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The table is created before the query runs, so a header ID with no matching records
            // yields an empty table rather than null.
            XSetTable<CommlSubLocationRow> result = new XSetTable<CommlSubLocationRow>();
            // The column list here, the GetOrdinal names below and the row assignments must be
            // kept in step, and adding a column means editing all three. They are matched by name,
            // so column order in this list does not matter. With no ORDER BY, row order in the
            // result is whatever the server returns.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, InterestCd, CompanyProdCd, ContractExpDt, InstallationSRWRPct, PlaceCd, TerritoryCd, WindClsCd, NumUnitsOwnerOccupied, VacantUnoccupiedCd, OccupiedPct, AreaOccupied, AreaUnoccupied, OccupancyDesc, NatureBusinessCd, OperationsDesc, NumEmp, BusinessHrStartTime, BusinessHrCloseTime, AvgNumEmp, CheckStampedInd, DepositFreqCd, NightDepositInd, AnnGrsRcptAmt, PropertyDesc, MaxPropertyValAmt, MoneyAndSecuritiesCovTcd, MoneyAmt, SecuritiesOTPAmt, CheckAmt, PayrollAmt, MoneyOvernightAmt, SecuritiesInBankAmt, MaxCashMessenger, AnyAreaLeasedInd, ClsCd, RateNo, RateGrp, ByLawsAttachedInd, AcctPayableAmt, DoubleCDLInd, OtherDesc, HeatSrcPrimaryCd, RiskLocCd, PartOccupied, PrimaryPremInd, RoofTankInd, OpenYardInd, UnderConstInd, BoilerOnPremisesInd, BoilerInsElsewhereInd, BMCarrier, ServiceRetailPct, HDContractExpDt, TaxCD, InsideCityLimInd, BldgDesc, BMLastInspectDt
                FROM XSETCommlSubLocation
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header ID is sent as a typed Int parameter rather than spliced into the SQL
            // text, so the statement text stays the same on every call.
            SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameterXSETHeaderID.Value = xsetHeaderID;
            // The using block closes the reader when the loop ends, and also if a read or
            // conversion throws partway through.
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                // Ordinals are looked up once, before the loop, so each record is read by index
                // instead of by name. GetOrdinal fails here if a name is absent from the SELECT
                // list, even when the query matches no rows.
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalRefXSETID = reader.GetOrdinal("RefXSETID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalInterestCd = reader.GetOrdinal("InterestCd");
                int ordinalCompanyProdCd = reader.GetOrdinal("CompanyProdCd");
                int ordinalContractExpDt = reader.GetOrdinal("ContractExpDt");
                int ordinalInstallationSRWRPct = reader.GetOrdinal("InstallationSRWRPct");
                int ordinalPlaceCd = reader.GetOrdinal("PlaceCd");
                int ordinalTerritoryCd = reader.GetOrdinal("TerritoryCd");
                int ordinalWindClsCd = reader.GetOrdinal("WindClsCd");
                int ordinalNumUnitsOwnerOccupied = reader.GetOrdinal("NumUnitsOwnerOccupied");
                int ordinalVacantUnoccupiedCd = reader.GetOrdinal("VacantUnoccupiedCd");
                int ordinalOccupiedPct = reader.GetOrdinal("OccupiedPct");
                int ordinalAreaOccupied = reader.GetOrdinal("AreaOccupied");
                int ordinalAreaUnoccupied = reader.GetOrdinal("AreaUnoccupied");
                int ordinalOccupancyDesc = reader.GetOrdinal("OccupancyDesc");
                int ordinalNatureBusinessCd = reader.GetOrdinal("NatureBusinessCd");
                int ordinalOperationsDesc = reader.GetOrdinal("OperationsDesc");
                int ordinalNumEmp = reader.GetOrdinal("NumEmp");
                int ordinalBusinessHrStartTime = reader.GetOrdinal("BusinessHrStartTime");
                int ordinalBusinessHrCloseTime = reader.GetOrdinal("BusinessHrCloseTime");
                int ordinalAvgNumEmp = reader.GetOrdinal("AvgNumEmp");
                int ordinalCheckStampedInd = reader.GetOrdinal("CheckStampedInd");
                int ordinalDepositFreqCd = reader.GetOrdinal("DepositFreqCd");
                int ordinalNightDepositInd = reader.GetOrdinal("NightDepositInd");
                int ordinalAnnGrsRcptAmt = reader.GetOrdinal("AnnGrsRcptAmt");
                int ordinalPropertyDesc = reader.GetOrdinal("PropertyDesc");
                int ordinalMaxPropertyValAmt = reader.GetOrdinal("MaxPropertyValAmt");
                int ordinalMoneyAndSecuritiesCovTcd = reader.GetOrdinal("MoneyAndSecuritiesCovTcd");
                int ordinalMoneyAmt = reader.GetOrdinal("MoneyAmt");
                int ordinalSecuritiesOTPAmt = reader.GetOrdinal("SecuritiesOTPAmt");
                int ordinalCheckAmt = reader.GetOrdinal("CheckAmt");
                int ordinalPayrollAmt = reader.GetOrdinal("PayrollAmt");
                int ordinalMoneyOvernightAmt = reader.GetOrdinal("MoneyOvernightAmt");
                int ordinalSecuritiesInBankAmt = reader.GetOrdinal("SecuritiesInBankAmt");
                int ordinalMaxCashMessenger = reader.GetOrdinal("MaxCashMessenger");
                int ordinalAnyAreaLeasedInd = reader.GetOrdinal("AnyAreaLeasedInd");
                int ordinalClsCd = reader.GetOrdinal("ClsCd");
                int ordinalRateNo = reader.GetOrdinal("RateNo");
                int ordinalRateGrp = reader.GetOrdinal("RateGrp");
                int ordinalByLawsAttachedInd = reader.GetOrdinal("ByLawsAttachedInd");
                int ordinalAcctPayableAmt = reader.GetOrdinal("AcctPayableAmt");
                int ordinalDoubleCDLInd = reader.GetOrdinal("DoubleCDLInd");
                int ordinalOtherDesc = reader.GetOrdinal("OtherDesc");
                int ordinalHeatSrcPrimaryCd = reader.GetOrdinal("HeatSrcPrimaryCd");
                int ordinalRiskLocCd = reader.GetOrdinal("RiskLocCd");
                int ordinalPartOccupied = reader.GetOrdinal("PartOccupied");
                int ordinalPrimaryPremInd = reader.GetOrdinal("PrimaryPremInd");
                int ordinalRoofTankInd = reader.GetOrdinal("RoofTankInd");
                int ordinalOpenYardInd = reader.GetOrdinal("OpenYardInd");
                int ordinalUnderConstInd = reader.GetOrdinal("UnderConstInd");
                int ordinalBoilerOnPremisesInd = reader.GetOrdinal("BoilerOnPremisesInd");
                int ordinalBoilerInsElsewhereInd = reader.GetOrdinal("BoilerInsElsewhereInd");
                int ordinalBMCarrier = reader.GetOrdinal("BMCarrier");
                int ordinalServiceRetailPct = reader.GetOrdinal("ServiceRetailPct");
                int ordinalHDContractExpDt = reader.GetOrdinal("HDContractExpDt");
                int ordinalTaxCD = reader.GetOrdinal("TaxCD");
                int ordinalInsideCityLimInd = reader.GetOrdinal("InsideCityLimInd");
                int ordinalBldgDesc = reader.GetOrdinal("BldgDesc");
                int ordinalBMLastInspectDt = reader.GetOrdinal("BMLastInspectDt");
                // Read advances one record per pass and returns false after the last record, which
                // ends the loop; with zero matching records the body never runs.
                while(reader.Read())
                {
                    CommlSubLocationRow row = new CommlSubLocationRow();
                    // XSetID is the only column read with the plain GetInt32 rather than a
                    // Nullable or Defaultable helper, so this loader does no NULL handling for it.
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    row.RefXSETID = reader.GetNullableInt32(ordinalRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(ordinalLinkInd);
                    // String columns go through GetDefaultableString, while numeric and date
                    // columns use the Nullable helpers; the helper chosen for a column must return
                    // the type that its row property accepts.
                    row.InterestCd = reader.GetDefaultableString(ordinalInterestCd);
                    row.CompanyProdCd = reader.GetDefaultableString(ordinalCompanyProdCd);
                    // ContractExpDt is read as a nullable Int32, while HDContractExpDt and
                    // BMLastInspectDt further down are read as DateTime. Changing any of these
                    // columns' SQL types means changing the reader helper and the row property
                    // type together.
                    row.ContractExpDt = reader.GetNullableInt32(ordinalContractExpDt);
                    row.InstallationSRWRPct = reader.GetNullableInt32(ordinalInstallationSRWRPct);
                    row.PlaceCd = reader.GetDefaultableString(ordinalPlaceCd);
                    row.TerritoryCd = reader.GetDefaultableString(ordinalTerritoryCd);
                    row.WindClsCd = reader.GetDefaultableString(ordinalWindClsCd);
                    row.NumUnitsOwnerOccupied = reader.GetNullableInt32(ordinalNumUnitsOwnerOccupied);
                    row.VacantUnoccupiedCd = reader.GetDefaultableString(ordinalVacantUnoccupiedCd);
                    row.OccupiedPct = reader.GetNullableInt32(ordinalOccupiedPct);
                    row.AreaOccupied = reader.GetNullableInt32(ordinalAreaOccupied);
                    row.AreaUnoccupied = reader.GetNullableInt32(ordinalAreaUnoccupied);
                    row.OccupancyDesc = reader.GetDefaultableString(ordinalOccupancyDesc);
                    row.NatureBusinessCd = reader.GetDefaultableString(ordinalNatureBusinessCd);
                    row.OperationsDesc = reader.GetDefaultableString(ordinalOperationsDesc);
                    row.NumEmp = reader.GetNullableInt32(ordinalNumEmp);
                    row.BusinessHrStartTime = reader.GetDefaultableString(ordinalBusinessHrStartTime);
                    row.BusinessHrCloseTime = reader.GetDefaultableString(ordinalBusinessHrCloseTime);
                    row.AvgNumEmp = reader.GetNullableInt32(ordinalAvgNumEmp);
                    row.CheckStampedInd = reader.GetDefaultableString(ordinalCheckStampedInd);
                    row.DepositFreqCd = reader.GetDefaultableString(ordinalDepositFreqCd);
                    row.NightDepositInd = reader.GetDefaultableString(ordinalNightDepositInd);
                    // AnnGrsRcptAmt is read as a Decimal, whereas the other amount columns, such
                    // as MoneyAmt, CheckAmt and AcctPayableAmt, are read as Int32.
                    row.AnnGrsRcptAmt = reader.GetNullableDecimal(ordinalAnnGrsRcptAmt);
                    row.PropertyDesc = reader.GetDefaultableString(ordinalPropertyDesc);
                    row.MaxPropertyValAmt = reader.GetNullableInt32(ordinalMaxPropertyValAmt);
                    row.MoneyAndSecuritiesCovTcd = reader.GetDefaultableString(ordinalMoneyAndSecuritiesCovTcd);
                    row.MoneyAmt = reader.GetNullableInt32(ordinalMoneyAmt);
                    row.SecuritiesOTPAmt = reader.GetNullableInt32(ordinalSecuritiesOTPAmt);
                    row.CheckAmt = reader.GetNullableInt32(ordinalCheckAmt);
                    row.PayrollAmt = reader.GetNullableInt32(ordinalPayrollAmt);
                    row.MoneyOvernightAmt = reader.GetNullableInt32(ordinalMoneyOvernightAmt);
                    row.SecuritiesInBankAmt = reader.GetNullableInt32(ordinalSecuritiesInBankAmt);
                    row.MaxCashMessenger = reader.GetNullableInt32(ordinalMaxCashMessenger);
                    row.AnyAreaLeasedInd = reader.GetDefaultableString(ordinalAnyAreaLeasedInd);
                    row.ClsCd = reader.GetDefaultableString(ordinalClsCd);
                    row.RateNo = reader.GetDefaultableString(ordinalRateNo);
                    row.RateGrp = reader.GetDefaultableString(ordinalRateGrp);
                    row.ByLawsAttachedInd = reader.GetDefaultableString(ordinalByLawsAttachedInd);
                    row.AcctPayableAmt = reader.GetNullableInt32(ordinalAcctPayableAmt);
                    row.DoubleCDLInd = reader.GetDefaultableString(ordinalDoubleCDLInd);
                    row.OtherDesc = reader.GetDefaultableString(ordinalOtherDesc);
                    row.HeatSrcPrimaryCd = reader.GetDefaultableString(ordinalHeatSrcPrimaryCd);
                    row.RiskLocCd = reader.GetDefaultableString(ordinalRiskLocCd);
                    row.PartOccupied = reader.GetDefaultableString(ordinalPartOccupied);
                    row.PrimaryPremInd = reader.GetDefaultableString(ordinalPrimaryPremInd);
                    row.RoofTankInd = reader.GetDefaultableString(ordinalRoofTankInd);
                    row.OpenYardInd = reader.GetDefaultableString(ordinalOpenYardInd);
                    row.UnderConstInd = reader.GetDefaultableString(ordinalUnderConstInd);
                    row.BoilerOnPremisesInd = reader.GetDefaultableString(ordinalBoilerOnPremisesInd);
                    row.BoilerInsElsewhereInd = reader.GetDefaultableString(ordinalBoilerInsElsewhereInd);
                    row.BMCarrier = reader.GetDefaultableString(ordinalBMCarrier);
                    // ServiceRetailPct is the one column read with the Int16 helper, while the
                    // other percentage columns, OccupiedPct and InstallationSRWRPct, use Int32.
                    row.ServiceRetailPct = reader.GetNullableInt16(ordinalServiceRetailPct);
                    row.HDContractExpDt = reader.GetNullableDateTime(ordinalHDContractExpDt);
                    row.TaxCD = reader.GetDefaultableString(ordinalTaxCD);
                    row.InsideCityLimInd = reader.GetDefaultableString(ordinalInsideCityLimInd);
                    row.BldgDesc = reader.GetDefaultableString(ordinalBldgDesc);
                    row.BMLastInspectDt = reader.GetNullableDateTime(ordinalBMLastInspectDt);
                    // Each row is appended as soon as it is filled. If a later record throws, the
                    // exception leaves Load and the partly filled table is never returned.
                    result.Add(row);
                }
            }
            // The table is returned after the using block has disposed the reader; the rows carry
            // only the values already read, so they stay usable with the reader closed.
            return result;
        }
    }
}
