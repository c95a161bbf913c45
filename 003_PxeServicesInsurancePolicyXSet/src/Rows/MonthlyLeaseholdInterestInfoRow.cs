/*
 * Holds bonus, improvement and prepaid rent amounts with a payment date, as a value-only data
 * contract; the amounts are independent decimals.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class MonthlyLeaseholdInterestInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public decimal? BonusAmt { get; set; }
    [DataMember] public decimal? ImprvAmt { get; set; }
    [DataMember] public decimal? PrepaidRentAmt { get; set; }
    [DataMember] public DateTime? PymtDt { get; set; }
  }
}
