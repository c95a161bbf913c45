/*
 * Residence record linked to a parent row, holding residence type and ownership codes, household
 * counts, years and dates, and several string indicators.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ResidenceRow
  {
    [DataMember] public int XSetID { get; set; }
    /// <summary>
    /// Unlike most rows, ParentXSETID here is a non-nullable int, so it is always serialized, and a
    /// payload missing it yields 0 rather than null.
    /// </summary>
    [DataMember] public int ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ResdTcd { get; set; }
    [DataMember] public string ResdOwnLeaseCd { get; set; }
    /// <summary>
    /// The byte? members hold only 0 to 255. Assigning a larger int needs an explicit cast, which
    /// truncates when unchecked and throws when checked, and a serialized value above 255 cannot be
    /// read into them.
    /// </summary>
    [DataMember] public byte? TotalVeh { get; set; }
    [DataMember] public int? HouseHoldIncome { get; set; }
    [DataMember] public byte? NumResd { get; set; }
    [DataMember] public byte? CurResdYrs { get; set; }
    [DataMember] public byte? PrevResdYrs { get; set; }
    [DataMember] public DateTime? CurResdDT { get; set; }
    [DataMember] public DateTime? PrevResdDT { get; set; }
    [DataMember] public string AutoClubMemberInd { get; set; }
    [DataMember] public byte? NumResdRelatives { get; set; }
    [DataMember] public byte? NumNamedIndividual { get; set; }
    [DataMember] public string UMPDRejectionInd { get; set; }
    [DataMember] public string UnderInsMRInd { get; set; }
  }
}
