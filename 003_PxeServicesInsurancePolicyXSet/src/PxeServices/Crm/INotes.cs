/*
 * Declares the note service contract: adding a note to a profile and reference, adding one
 * together with employee IDs, listing an employee's reminders up to a date, and searching notes.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PxeServices.Crm
{
  [ServiceContract(Namespace = "http://crm-services.example")]
  public interface INotes
  {
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    int InsertNote(int entityID, int profileID, int refID, int refIDType, Note note);

    /// <summary>
    /// InsertNoteWIDs takes InsertNote's parameters plus EmployeeIDs; both return an int.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    int InsertNoteWIDs(int entityID, int profileID, int refID, int refIDType, Note note, List<int> EmployeeIDs);

    /// <summary>
    /// EntityID and ToDate start with capitals, unlike the other operations; they are message
    /// element names, so keep them as they are.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    EmployeeReminderList GetEmployeeReminders(int EntityID, DateTime ToDate);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    NoteSearchResultList SimpleSearch(int entityID, string searchKey);
  }
}
