/*
 * Describes one reminder row for an employee: the note, start date, type, title, client, priority
 * and entity. It comes with the list type that INotes.GetEmployeeReminders returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  [DataContract]
  public class EmployeeReminderListItem
  {
    [DataMember] public string IdType { get; set; }
    [DataMember] public int NoteId { get; set; }
    [DataMember] public DateTime StartDt { get; set; }
    [DataMember] public string Type { get; set; }
    [DataMember] public string Title { get; set; }
    [DataMember] public DateTime LastUpdated { get; set; }
    [DataMember] public string ClientName { get; set; }
    /// <summary>
    /// PriorityInd is a byte, so it holds 0 to 255.
    /// </summary>
    [DataMember] public byte PriorityInd { get; set; }
    [DataMember] public int EntityId { get; set; }
    /// <summary>
    /// IdTypeOrder is a string, so ordering on it compares characters: "10" sorts before "9".
    /// </summary>
    [DataMember] public string IdTypeOrder { get; set; }
  }

  [CollectionDataContract]
  public class EmployeeReminderList : List<EmployeeReminderListItem> { }
}
