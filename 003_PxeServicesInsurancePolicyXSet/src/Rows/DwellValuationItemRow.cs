/*
 * Data-contract record of one valuation line item under a parent id: a description, a unit count,
 * a system code and cost amounts.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class DwellValuationItemRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public int? NumUnits { get; set; }
    [DataMember] public string BldgSystemCd { get; set; }
    [DataMember] public decimal? EquipmentCostAmt { get; set; }
    [DataMember] public decimal? LaborCostAmt { get; set; }
    [DataMember] public decimal? MaterialCostAmt { get; set; }
    /// <summary>
    /// TotalCostAmt is stored, not computed. Nothing checks it against the equipment, labor and
    /// material amounts, so for 100, 200 and 300 it need not hold 600.
    /// </summary>
    [DataMember] public decimal? TotalCostAmt { get; set; }
  }
}
