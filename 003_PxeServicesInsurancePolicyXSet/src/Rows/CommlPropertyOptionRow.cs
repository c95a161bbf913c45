/*
 * Holds one flat option record, made of several code strings plus a numeric value and its format
 * code, as a data contract whose members all serialize under their exact property names.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlPropertyOptionRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string OptionTitleCD { get; set; }
    [DataMember] public string OptionInfoCD1 { get; set; }
    [DataMember] public string OptionInfoCD2 { get; set; }
    [DataMember] public string NumValFmtCd { get; set; }
    [DataMember] public decimal? NumVal { get; set; }
    [DataMember] public string OptionInfoCD3 { get; set; }
  }
}
