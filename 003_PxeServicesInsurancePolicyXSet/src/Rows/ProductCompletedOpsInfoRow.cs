/*
 * Serializable product or completed-operations entry, tied to another row through the nullable
 * RefXSETID. All members are DataMembers with no Name, Order or EmitDefaultValue settings. As a
 * result, null values are written as nil elements, and renaming any property changes its
 * serialized element name.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ProductCompletedOpsInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ProdDesc { get; set; }
    [DataMember] public decimal? AnnSalesAmt { get; set; }
    [DataMember] public decimal? NumUnits { get; set; }
    /// <summary>
    /// ProdInMarket and ExpectedLife are plain nullable ints, and the class constrains neither
    /// their range nor their unit.
    /// </summary>
    [DataMember] public int? ProdInMarket { get; set; }
    [DataMember] public int? ExpectedLife { get; set; }
    [DataMember] public string IntendedUseDesc { get; set; }
    [DataMember] public string PrincipalComponentsDesc { get; set; }
    [DataMember] public string RentedLeasedInd { get; set; }
    [DataMember] public string ProdImportedInd { get; set; }
    [DataMember] public string ProdExportedInd { get; set; }
    [DataMember] public string NewProdInd { get; set; }
    [DataMember] public string AirSpaceIndustryInd { get; set; }
    [DataMember] public string RecalledDiscontinuedCd { get; set; }
    [DataMember] public string ProdOthersCd { get; set; }
    [DataMember] public string LabelOthersCd { get; set; }
    [DataMember] public string FixedId { get; set; }
  }
}
