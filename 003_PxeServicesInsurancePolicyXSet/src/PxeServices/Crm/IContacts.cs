/*
 * Declares the contact service contract: plain and address-bearing simple searches, a contact
 * import and creating a contact, each faulting with PxeServiceFault.
 */
using System.ServiceModel;
using PxeServices.PxeSystem;

namespace PxeServices.Crm
{
  /// <summary>
  /// The contract namespace is part of the wire contract, so changing it breaks existing clients.
  /// </summary>
  [ServiceContract(Namespace = "http://TorveRio.com")]
  public interface IContacts
  {
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ContactSearchResultList2 SimpleSearchExt(int entityID, string searchKey);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ContactSearchResultList SimpleSearch(int entityID, string searchKey);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ContactImportList ImportContacts(int entityID, string searchKey);

    /// <summary>
    /// Profile resolves to PxeServices.PxeSystem.Profile through the using directive above.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    bool CreateNewContact(Profile newContactProfile);
  }
}
