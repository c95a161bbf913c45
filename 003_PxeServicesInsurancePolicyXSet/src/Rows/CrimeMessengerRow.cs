/*
 * Plain data-contract record of messenger counts and two indicator strings. No DataMember sets
 * Name or Order, so DataContractSerializer writes each member under its own property name.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CrimeMessengerRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? NumMessenger { get; set; }
    [DataMember] public int? NumGuardsPerMessenger { get; set; }
    [DataMember] public string PrivateConveyanceInd { get; set; }
    [DataMember] public string SafetySatchelInd { get; set; }
  }
}
