/*
 * An employee's ID and name as a WCF data contract, and the list type that IAgency.GetEmployees
 * returns.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.PxeSystem
{
  [DataContract]
  public class Employee
  {
    [DataMember]
    public int ID { get; set; }

    [DataMember]
    public string Name { get; set; }
  }

  [CollectionDataContract]
  public class EmployeeList : List<Employee>
  {
  }
}
