/*
 * Data-contract record of glass and sign details: mostly indicator strings, three amounts, and use
 * and schedule codes. Indicator strings are stored as given, so this class enforces no single
 * convention for their values.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class GlassSignInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? RefXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string PaintedPlatesCd { get; set; }
    [DataMember] public string FixedGASPInd { get; set; }
    [DataMember] public string ObstructionsUSInd { get; set; }
    /// <summary>
    /// UnusualSettingsAmt, TapeAmt and LetteringAmt are decimal?. Each stands apart from the
    /// indicator strings near it, and the row does not tie them together.
    /// </summary>
    [DataMember] public decimal? UnusualSettingsAmt { get; set; }
    [DataMember] public string InsForTOGInd { get; set; }
    [DataMember] public decimal? TapeAmt { get; set; }
    [DataMember] public string InsForLOGInd { get; set; }
    [DataMember] public decimal? LetteringAmt { get; set; }
    /// <summary>
    /// UnderConstInd shares its name with a DwellRow member, yet the two are unrelated properties
    /// on separate types.
    /// </summary>
    [DataMember] public string UnderConstInd { get; set; }
    [DataMember] public string GlassSignDefectiveInd { get; set; }
    [DataMember] public string AgentInspectInd { get; set; }
    [DataMember] public string PremisesVacantInd { get; set; }
    [DataMember] public string SignOPNAInd { get; set; }
    [DataMember] public string AllExteriorASFInd { get; set; }
    [DataMember] public string AllExteriorInsInd { get; set; }
    [DataMember] public string AnyGlassStructuralInd { get; set; }
    [DataMember] public string GlassPBMULGInd { get; set; }
    [DataMember] public string AllInteriorGlassInsInd { get; set; }
    [DataMember] public string FactoryBIGInd { get; set; }
    [DataMember] public string BldgUseCd { get; set; }
    [DataMember] public string ScheduleTcd { get; set; }
  }
}
