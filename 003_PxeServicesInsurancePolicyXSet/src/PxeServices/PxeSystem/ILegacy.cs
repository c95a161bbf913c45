/*
 * Declares a contract that passes a request as raw bytes and returns raw bytes.
 */
using System.ServiceModel;

namespace PxeServices.PxeSystem
{
  [ServiceContract(Namespace = "http://TorveRio.com")]
  public interface ILegacy
  {
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    byte[] CallLegacyProc(byte[] bytaLegacyRequest);
  }
}
