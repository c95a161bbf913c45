/*
 * Declares a one-operation diagnostic contract that takes a text and returns a string.
 */
using System.ServiceModel;

namespace PxeServices.PxeSystem
{
  [ServiceContract(Namespace = "http://TorveRio.com")]
  public interface IDiagnostics
  {
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    string Echo(string echoText);
  }
}
