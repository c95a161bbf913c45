/*
 * Declares the individual service contract: simple searches with and without address fields, a
 * contact import and creating an individual, each faulting with PxeServiceFault.
 */
using System.ServiceModel;

namespace PxeServices.Crm
{
  [ServiceContract(Namespace = "http://crmservices.example")]
  public interface IIndividuals
  {
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    IndividualSearchResultList2 SimpleSearchExt(int entityID, string searchKey);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    IndividualSearchResultList SimpleSearch(int entityID, string searchKey);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ContactImportList ImportContacts(int entityID, string searchKey);

    /// <summary>
    /// Besides the profile, CreateNewIndividual takes a relationship, a parent profile ID and a
    /// flag for linking to that profile.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    bool CreateNewIndividual(PxeServices.PxeSystem.Profile newIndividualProfile, string relationship, int parentProfileID, bool linkToProfile);
  }
}
