/*
 * One XSET table row as a data contract, with only XSetID and LinkInd as ids. Most members are
 * strings, beside an int? revenue and a short? count. XSetTableBase.KnownTypes registers
 * XSetTable<WorkCompUniqueElementRow> for it.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class WorkCompUniqueElementRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string TaxLiensBankruptcyInd { get; set; }
    /// <summary>
    /// int?, so it holds no fraction and nothing above 2147483647, while the other money amounts in
    /// these rows are decimal?.
    /// </summary>
    [DataMember] public int? EstmAnnRevenue { get; set; }
    [DataMember] public string WorkFromHomeInd { get; set; }
    [DataMember] public string LeaseEmpInd { get; set; }
    [DataMember] public string LaborInterchangeInd { get; set; }
    [DataMember] public string HazardousMaterialInd { get; set; }
    [DataMember] public string EmpHealthPlanInd { get; set; }
    [DataMember] public string DeclinedCancInd { get; set; }
    [DataMember] public string PreEPInd { get; set; }
    [DataMember] public string SponsoredAthleticsInd { get; set; }
    [DataMember] public string EmpTravelInd { get; set; }
    [DataMember] public string HandicappedEmpInd { get; set; }
    [DataMember] public string VolunteerDLInd { get; set; }
    [DataMember] public string PartTimeSeasonalInd { get; set; }
    [DataMember] public string EmpOver60Ind { get; set; }
    [DataMember] public string Under16orOver50Ind { get; set; }
    [DataMember] public string GrpTransportationInd { get; set; }
    [DataMember] public string SafetyProgramInd { get; set; }
    [DataMember] public string WorkDoneWithoutCertInd { get; set; }
    [DataMember] public string SubContractorsUsedInd { get; set; }
    [DataMember] public string OtherBusinessTypesInd { get; set; }
    [DataMember] public string BargeVesselDockInd { get; set; }
    [DataMember] public string UndergroundOrAbove15Ind { get; set; }
    [DataMember] public string AircraftWCEInd { get; set; }
    /// <summary>
    /// MaxPayrollStateCd and PreviousCovCd also exist on WorkCompAssignedRiskRow; the two rows are
    /// separate, and nothing here copies values between them.
    /// </summary>
    [DataMember] public string MaxPayrollStateCd { get; set; }
    [DataMember] public string PreviousCovCd { get; set; }
    /// <summary>
    /// The only short? member here, holding -32768 to 32767.
    /// </summary>
    [DataMember] public short? NumInsCo { get; set; }
    [DataMember] public string NonNCCIStatesInd { get; set; }
    [DataMember] public string ExpRateRiskInd { get; set; }
    [DataMember] public string ParticipatingInd { get; set; }
    /// <summary>
    /// Free-text strings with no length limit in this class, so any text is carried as sent.
    /// </summary>
    [DataMember] public string PredecessorCompanies { get; set; }
    [DataMember] public string OwnershipInterest { get; set; }
    [DataMember] public string OwnOtherBusInd { get; set; }
    [DataMember] public string OwnMajorityIntInd { get; set; }
    [DataMember] public string RelatedBusinesses { get; set; }
    [DataMember] public string RelatedInsurance { get; set; }
    [DataMember] public string NoExpModFacReason { get; set; }
    [DataMember] public string PEOLeaseCoInd { get; set; }
  }
}
