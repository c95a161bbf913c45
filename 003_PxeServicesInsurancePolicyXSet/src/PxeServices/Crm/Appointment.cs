/*
 * Carries one CRM appointment between service and client as a data contract, with AppointmentList
 * as its serializable list form. Every property is marked DataMember, so all of them serialize
 * under their property names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  [DataContract]
  public class Appointment
  {
    [DataMember] public int AppointmentId { get; set; }
    [DataMember] public short OwnerEmployeeId { get; set; }
    [DataMember] public DateTime StartDt { get; set; }
    [DataMember] public int Duration { get; set; }
    [DataMember] public bool AllDayInd { get; set; }
    [DataMember] public bool ReocurringInd { get; set; }
    [DataMember] public short ReminderCde { get; set; }
    [DataMember] public int ReminderValue { get; set; }
    /// <summary>
    /// DateTime is not nullable, so an appointment that was never reminded or never deleted carries
    /// DateTime.MinValue unless the sender sets another value.
    /// </summary>
    [DataMember] public DateTime LastRemindedDt { get; set; }
    [DataMember] public string Title { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public bool NotifiedOthersInd { get; set; }
    [DataMember] public int DisplayAsCde { get; set; }
    [DataMember] public bool PrivateInd { get; set; }
    [DataMember] public int GUIOptionCde { get; set; }
    [DataMember] public int GUIFlags { get; set; }
    /// <summary>
    /// The creator and owner ids are short while DeletedByEmployeeId is int, so the three do not
    /// share a type.
    /// </summary>
    [DataMember] public short CreatedByEmployeeId { get; set; }
    [DataMember] public int DeletedByEmployeeId { get; set; }
    [DataMember] public DateTime DeletedDt { get; set; }
    [DataMember] public byte MeetingInd { get; set; }
    [DataMember] public string Location { get; set; }
    /// <summary>The series of a recurring appointment; null for a single one.</summary>
    [DataMember] public Recurrence Recurrence { get; set; }
    [DataMember] public bool Deleted { get; set; }
  }

  [CollectionDataContract]
  public class AppointmentList : List<Appointment> { }
}
