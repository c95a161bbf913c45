/*
 * Holds a time-under-care count, a signature indicator and a signed date, as a value-only data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class MedicalInfoRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    /// <summary>
    /// A byte?, so only 0 to 255 fits; a larger number fails to deserialize.
    /// </summary>
    [DataMember] public byte? TimeUnderPhysicianCare { get; set; }
    [DataMember] public string SignatureInd { get; set; }
    [DataMember] public DateTime? SignedDt { get; set; }
  }
}
