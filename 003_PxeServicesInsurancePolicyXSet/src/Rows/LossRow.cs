/*
 * Describes one loss with coverage and line codes, date, location, amounts, settlement and
 * catastrophe details, and counts, as a value-only data contract. The several amount members are
 * stored separately, and no member is computed from the others.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class LossRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? LossHistoryId { get; set; }
    [DataMember] public string CovCd { get; set; }
    [DataMember] public string LOBCd { get; set; }
    [DataMember] public string LOBSubCd { get; set; }
    [DataMember] public DateTime? LossDt { get; set; }
    [DataMember] public string LossLocCd { get; set; }
    [DataMember] public int? LossLocNo { get; set; }
    [DataMember] public string LossLocDesc { get; set; }
    [DataMember] public string LossDesc { get; set; }
    /// <summary>
    /// TotalPaidAmt, ProbableIncurredAmt, TotalExpenseAmt and TotalLossAmt are independent, so
    /// TotalLossAmt is not their sum unless the source made it so.
    /// </summary>
    [DataMember] public decimal? TotalPaidAmt { get; set; }
    [DataMember] public decimal? ProbableIncurredAmt { get; set; }
    [DataMember] public string ClaimSettledInd { get; set; }
    [DataMember] public string CatastropheCd { get; set; }
    [DataMember] public int? CatastropheNo { get; set; }
    [DataMember] public string CatastropheLossInd { get; set; }
    [DataMember] public DateTime? ClaimNoticeDt { get; set; }
    [DataMember] public decimal? ProbableEIAmt { get; set; }
    [DataMember] public decimal? TotalExpenseAmt { get; set; }
    [DataMember] public DateTime? ClosedDt { get; set; }
    /// <summary>
    /// A byte?, so only 0 to 255 fits; 256 or a negative number fails to deserialize.
    /// </summary>
    [DataMember] public byte? AccConvRptYrs { get; set; }
    [DataMember] public decimal? TotalLossAmt { get; set; }
    /// <summary>
    /// A short?, while PolicyInfoRow carries its NumLosses as int?, so moving a large count from
    /// there into this row can overflow.
    /// </summary>
    [DataMember] public short? NumLosses { get; set; }
  }
}
