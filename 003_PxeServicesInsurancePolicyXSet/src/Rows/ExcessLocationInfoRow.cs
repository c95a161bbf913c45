/*
 * Data-contract record of one location's payroll, domestic and foreign sales, employee count and
 * operations description.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ExcessLocationInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    /// <summary>
    /// AnnPayrollAmt is int?, while the two sales amounts are decimal?, so payroll holds whole
    /// units only.
    /// </summary>
    [DataMember] public int? AnnPayrollAmt { get; set; }
    [DataMember] public decimal? AnnGrsSalesAmt { get; set; }
    [DataMember] public decimal? AnnForeignGrsSalesAmt { get; set; }
    [DataMember] public int? NumEmp { get; set; }
    [DataMember] public string OperationsDesc { get; set; }
  }
}
