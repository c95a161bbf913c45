/*
 * Data contract for a CommlParentOrSubsidiary record with XSetID, RefXSETID and LinkInd. It holds
 * industry codes, years in business, decimal revenue and ownership percentages, jurisdiction and
 * ownership text, three dates, an employee count, an operation description and three decimal money
 * amounts.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlParentOrSubsidiaryRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string NAICSCd { get; set; }
    [DataMember] public string NatureBusinessCd { get; set; }
    [DataMember] public string SICCd { get; set; }
    [DataMember] public int? NumYrsInBusiness { get; set; }
    [DataMember] public decimal? RevenuePct { get; set; }
    [DataMember] public string JurisdictionInc { get; set; }
    [DataMember] public string SubsidiarysAddOwnership { get; set; }
    [DataMember] public decimal? OwnedPct { get; set; }
    [DataMember] public DateTime? SubsidiaryACDt { get; set; }
    /// <summary>
    /// BusinessStartDt and BusinessEndDt are independent nullable dates, so this type does not
    /// reject an end that comes before the start.
    /// </summary>
    [DataMember] public DateTime? BusinessStartDt { get; set; }
    [DataMember] public DateTime? BusinessEndDt { get; set; }
    [DataMember] public int? NumEmp { get; set; }
    [DataMember] public string OperationDesc { get; set; }
    [DataMember] public decimal? PayrollAmt { get; set; }
    [DataMember] public decimal? AnnGrsRcptAmt { get; set; }
    [DataMember] public decimal? IntlGrsSalesAmt { get; set; }
  }
}
