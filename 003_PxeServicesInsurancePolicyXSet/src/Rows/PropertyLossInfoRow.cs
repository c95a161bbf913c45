/*
 * Serializable property-loss detail row linked through RefXSETID, holding item, valuation,
 * coverage and territory members. Every member except XSetID may be null.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class PropertyLossInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string LOBCd { get; set; }
    [DataMember] public string LossType { get; set; }
    [DataMember] public int? ItemNo { get; set; }
    [DataMember] public string Item { get; set; }
    [DataMember] public string MortgageeInd { get; set; }
    [DataMember] public string CovAEWInd { get; set; }
    [DataMember] public string SOICd { get; set; }
    [DataMember] public decimal? ItemValAmt { get; set; }
    /// <summary>
    /// CoInsPct is a nullable decimal. Nothing here fixes whether it holds a fraction such as 0.8
    /// or a whole number such as 80, so the code that reads and writes it must use one scale.
    /// </summary>
    [DataMember] public decimal? CoInsPct { get; set; }
    [DataMember] public string AddCovDesc { get; set; }
    [DataMember] public string PropertyDesc { get; set; }
    [DataMember] public string Territory { get; set; }
    [DataMember] public string FirmTcd { get; set; }
    /// <summary>
    /// ElevationDiff is a string rather than a number, so the contract enforces no numeric format
    /// on it.
    /// </summary>
    [DataMember] public string ElevationDiff { get; set; }
  }
}
