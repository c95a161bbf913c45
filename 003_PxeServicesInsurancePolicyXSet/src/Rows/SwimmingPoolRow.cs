/*
 * Swimming pool record under ParentXSETID made mostly of string indicators, plus a fence
 * construction code, a pool code and a decimal FenceHeight.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class SwimmingPoolRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// Each indicator is its own string DataMember and is null when unset. SwimmingPoolInd is not
    /// checked against the other members, so a row can carry pool details while that indicator is
    /// null.
    /// </summary>
    [DataMember] public string SwimmingPoolInd { get; set; }
    [DataMember] public string AboveGroundInd { get; set; }
    [DataMember] public string ApprovedFenceInd { get; set; }
    [DataMember] public string DivingBoardInd { get; set; }
    [DataMember] public string FenceConstCd { get; set; }
    [DataMember] public decimal? FenceHeight { get; set; }
    [DataMember] public string LifeGuardInd { get; set; }
    [DataMember] public string LimitedAccessInd { get; set; }
    [DataMember] public string SlideInd { get; set; }
    [DataMember] public string SwimInstructionInd { get; set; }
    [DataMember] public string SwimmingPoolCd { get; set; }
  }
}
