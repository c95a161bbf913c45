/*
 * Holds a coverage code, a symbol code and an optional date keyed by XSetID; its parent member is
 * spelled ParentXSetID, so it serializes under that exact casing.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CoveredAutoSymbolRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string CovCd { get; set; }
    [DataMember] public DateTime? EffDt { get; set; }
    [DataMember] public string SymbolCd { get; set; }
  }
}
