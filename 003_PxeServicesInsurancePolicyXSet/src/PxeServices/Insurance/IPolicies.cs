/*
 * Declares the policy operations of the service: search policies, read one policy version and read
 * a field's code list, each with a PxeServiceFault for unexpected errors.
 */
using System.ServiceModel;

namespace PxeServices.Insurance
{
  [ServiceContract(Namespace = "http://agency-services.example")]
  public interface IPolicies
  {
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    PolicySearchResultList SimpleSearch(int entityID, string searchKey);

    /// <summary>
    /// Policy.Policy names the class inside the Insurance.Policy namespace, which a bare Policy
    /// would mean here.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    Policy.Policy GetPolicy(int policyVersionId);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    CodeDescriptionList GetCodeList(string lobCd, string stateCd, string codeName);
  }
}
