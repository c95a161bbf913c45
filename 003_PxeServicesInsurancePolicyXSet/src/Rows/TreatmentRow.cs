/*
 * Treatment row under ParentXSETID linking TestTcd and TreatmentCd to a nullable LastTreatmentDt,
 * FreqCd, AdminCd and a Dosage kept as free text.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class TreatmentRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string TestTcd { get; set; }
    [DataMember] public string TreatmentCd { get; set; }
    [DataMember] public DateTime? LastTreatmentDt { get; set; }
    [DataMember] public string FreqCd { get; set; }
    [DataMember] public string AdminCd { get; set; }
    [DataMember] public string Dosage { get; set; }
  }
}
