using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class FormRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? VRefXSETID { get; set; }
    [DataMember] public int? PkgRefXSETID { get; set; }
    /// <summary>
    /// IterationNo is int?, and nothing here enforces uniqueness or ordering among sibling FormRow
    /// instances.
    /// </summary>
    [DataMember] public int? IterationNo { get; set; }
    [DataMember] public string FrmNo { get; set; }
    [DataMember] public string FrmDesc { get; set; }
    [DataMember] public string FrmName { get; set; }
    [DataMember] public string FrmDataArea { get; set; }
    [DataMember] public string CopyrightOwnerCd { get; set; }
    [DataMember] public DateTime? EditionDt { get; set; }
    [DataMember] public string CopyrightOwner { get; set; }
  }
}
