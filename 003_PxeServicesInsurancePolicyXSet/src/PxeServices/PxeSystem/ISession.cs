/*
 * Declares the session contract: one operation without arguments, one that takes a session key.
 */
using System.ServiceModel;

namespace PxeServices.PxeSystem
{
  [ServiceContract(Namespace = "http://TorveRio.com")]
  public interface ISession
  {
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    void EndMySession();

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    void EndSession(string sessionKey);
  }
}
