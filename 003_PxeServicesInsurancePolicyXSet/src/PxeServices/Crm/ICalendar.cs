/*
 * Declares a service contract with one operation that returns appointments between StartDt and
 * EndDt, optionally including deleted ones, and faults with PxeServiceFault.
 */
using System;
using System.ServiceModel;

namespace PxeServices.Crm
{
  [ServiceContract(Namespace = "http://dms-services.example")]
  public interface ICalendar
  {
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    AppointmentList GetEmployeeAppointments(DateTime StartDt, DateTime EndDt, bool IncludeDeleted);
  }
}
