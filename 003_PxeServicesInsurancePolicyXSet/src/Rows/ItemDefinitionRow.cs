/*
 * Describes one item, such as a vehicle or piece of equipment, by maker, model, serial numbers and
 * registration data, as a value-only data contract. All members except XSetID are nullable, so any
 * field a source leaves out comes back as null. No member is derived from another, and none is
 * checked against another.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class ItemDefinitionRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
    [DataMember] public string ItemTcd { get; set; }
    [DataMember] public string Manufacturer { get; set; }
    [DataMember] public string Model { get; set; }
    [DataMember] public string SerialIDNo { get; set; }
    /// <summary>
    /// A plain int?, with no range check, so any integer, including 0 or a negative number, passes
    /// through unchanged.
    /// </summary>
    [DataMember] public int? ModelYr { get; set; }
    [DataMember] public string ItemDesc { get; set; }
    [DataMember] public string ManufacturerCd { get; set; }
    [DataMember] public string ModelCd { get; set; }
    [DataMember] public string BodyTcd { get; set; }
    [DataMember] public string ChassisSerialNo { get; set; }
    [DataMember] public string EngineSerialNo { get; set; }
    [DataMember] public string TransmissionSerialNo { get; set; }
    [DataMember] public string LeasedInd { get; set; }
    [DataMember] public string RegTcd { get; set; }
    [DataMember] public string RegId { get; set; }
    /// <summary>
    /// RegEffDt and RegExpDt are not compared, so an expiry earlier than the effective date is kept
    /// as given.
    /// </summary>
    [DataMember] public DateTime? RegEffDt { get; set; }
    [DataMember] public DateTime? RegExpDt { get; set; }
    [DataMember] public string StateCd { get; set; }
    [DataMember] public string Country { get; set; }
    /// <summary>
    /// A year as int?, separate from RegExpDt; the two are not kept in step.
    /// </summary>
    [DataMember] public int? LastRegYr { get; set; }
  }
}
