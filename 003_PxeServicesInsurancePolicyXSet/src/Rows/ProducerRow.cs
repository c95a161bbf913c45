/*
 * Holds one producer record for serialization, with contract, role, office and signature members.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ProducerRow
  {
    /// <summary>
    /// Only XSetID and LinkInd are id-like members here, so the class holds no id that points at
    /// another row.
    /// </summary>
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public string ContractNo { get; set; }
    [DataMember] public string ProducerRoleCd { get; set; }
    [DataMember] public string ProducerSubCd { get; set; }
    [DataMember] public string PlacingOffice { get; set; }
    [DataMember] public string FieldOfficeCd { get; set; }
    [DataMember] public string NationalProducerNo { get; set; }
    [DataMember] public string SignatureInd { get; set; }
    /// <summary>
    /// SignatureDt is nullable, so a missing date serializes as nil rather than as
    /// DateTime.MinValue.
    /// </summary>
    [DataMember] public DateTime? SignatureDt { get; set; }
  }
}
