/*
 * Holds one flat sub-location record for serialization: occupancy, business hours, cash-handling
 * amounts, classification and rating codes and inspection data, each a DataMember named after its
 * property. No member has logic, so the class only fixes the wire shape. Because no Order is
 * given, DataContractSerializer writes the members alphabetically rather than in declaration
 * order. The indicator members are strings, so the type enforces no set of values for them.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlSubLocationRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string InterestCd { get; set; }
    [DataMember] public string CompanyProdCd { get; set; }
    /// <summary>
    /// ContractExpDt is an int?, not a DateTime?, so any date it carries has to be encoded as a
    /// number by whoever fills it; HDContractExpDt below is a DateTime?.
    /// </summary>
    [DataMember] public int? ContractExpDt { get; set; }
    [DataMember] public int? InstallationSRWRPct { get; set; }
    [DataMember] public string PlaceCd { get; set; }
    [DataMember] public string TerritoryCd { get; set; }
    [DataMember] public string WindClsCd { get; set; }
    [DataMember] public int? NumUnitsOwnerOccupied { get; set; }
    [DataMember] public string VacantUnoccupiedCd { get; set; }
    [DataMember] public int? OccupiedPct { get; set; }
    [DataMember] public int? AreaOccupied { get; set; }
    [DataMember] public int? AreaUnoccupied { get; set; }
    [DataMember] public string OccupancyDesc { get; set; }
    [DataMember] public string NatureBusinessCd { get; set; }
    [DataMember] public string OperationsDesc { get; set; }
    [DataMember] public int? NumEmp { get; set; }
    /// <summary>
    /// Business hours are strings here, while CrimeInfoRow types its same-named members as
    /// DateTime?, so copying between the two needs a conversion.
    /// </summary>
    [DataMember] public string BusinessHrStartTime { get; set; }
    [DataMember] public string BusinessHrCloseTime { get; set; }
    [DataMember] public int? AvgNumEmp { get; set; }
    [DataMember] public string CheckStampedInd { get; set; }
    [DataMember] public string DepositFreqCd { get; set; }
    [DataMember] public string NightDepositInd { get; set; }
    [DataMember] public decimal? AnnGrsRcptAmt { get; set; }
    [DataMember] public string PropertyDesc { get; set; }
    /// <summary>
    /// The property, money, securities, check and payroll amounts from here on are int?, so they
    /// hold whole units only, while AnnGrsRcptAmt above is decimal?.
    /// </summary>
    [DataMember] public int? MaxPropertyValAmt { get; set; }
    [DataMember] public string MoneyAndSecuritiesCovTcd { get; set; }
    [DataMember] public int? MoneyAmt { get; set; }
    [DataMember] public int? SecuritiesOTPAmt { get; set; }
    [DataMember] public int? CheckAmt { get; set; }
    [DataMember] public int? PayrollAmt { get; set; }
    [DataMember] public int? MoneyOvernightAmt { get; set; }
    [DataMember] public int? SecuritiesInBankAmt { get; set; }
    [DataMember] public int? MaxCashMessenger { get; set; }
    [DataMember] public string AnyAreaLeasedInd { get; set; }
    [DataMember] public string ClsCd { get; set; }
    [DataMember] public string RateNo { get; set; }
    [DataMember] public string RateGrp { get; set; }
    [DataMember] public string ByLawsAttachedInd { get; set; }
    [DataMember] public int? AcctPayableAmt { get; set; }
    [DataMember] public string DoubleCDLInd { get; set; }
    [DataMember] public string OtherDesc { get; set; }
    [DataMember] public string HeatSrcPrimaryCd { get; set; }
    [DataMember] public string RiskLocCd { get; set; }
    [DataMember] public string PartOccupied { get; set; }
    [DataMember] public string PrimaryPremInd { get; set; }
    [DataMember] public string RoofTankInd { get; set; }
    [DataMember] public string OpenYardInd { get; set; }
    [DataMember] public string UnderConstInd { get; set; }
    [DataMember] public string BoilerOnPremisesInd { get; set; }
    [DataMember] public string BoilerInsElsewhereInd { get; set; }
    [DataMember] public string BMCarrier { get; set; }
    [DataMember] public int? ServiceRetailPct { get; set; }
    [DataMember] public DateTime? HDContractExpDt { get; set; }
    [DataMember] public string TaxCD { get; set; }
    [DataMember] public string InsideCityLimInd { get; set; }
    [DataMember] public string BldgDesc { get; set; }
    /// <summary>
    /// Nullable date; null means no inspection date was supplied.
    /// </summary>
    [DataMember] public DateTime? BMLastInspectDt { get; set; }
  }
}
