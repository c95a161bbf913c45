/*
 * Declares the client service contract. It covers searches by key, e-mail or profile, a profile's
 * HTML summary, the full client summary and its separate parts, a summary with its document tree,
 * a prospect summary, associated e-mail addresses and creating a client. Each operation lists
 * PxeServiceFault as its fault contract, so callers can catch service errors as that typed fault.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace PxeServices.Crm
{
  [ServiceContract(Namespace = "http://services.example")]
  public interface IClients
  {
    /// <summary>
    /// Parameter names become element names in the message, so renaming lEntityID, lProfileID or
    /// sProfileClassType breaks existing callers.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    GetProfileSummaryResponse GetProfileSummary(int lEntityID, int lProfileID, string sProfileClassType);

    /// <summary>
    /// EmailSearch and ProfileSearch return the same list type; one takes a search key, the other a
    /// profile ID and profile type.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientEmailSearchResultList EmailSearch(int entityID, string searchKey);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientEmailSearchResultList ProfileSearch(int entityID, int profileID, string profileType);

    /// <summary>
    /// SimpleSearchExt returns ClientSearchResultList2, whose items carry address fields, while
    /// SimpleSearch returns the plain list.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientSearchResultList2 SimpleSearchExt(int entityID, string searchKey);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ProspectSearchResultList SimpleProspectSearchExt(int entityID, string searchKey);

    /// <summary>
    /// A service contract can't hold two operations with the same name unless one gets an explicit
    /// Name, so new operations need names of their own.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientSearchResultList SimpleSearch(int entityID, string searchKey);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ContactImportList ImportContacts(int entityID, string searchKey);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientSummary GetClientSummary(int entityID, int profileID);

    /// <summary>
    /// GetClientAddresses takes only profileID, unlike the other per-client operations, and returns
    /// a plain List rather than a named collection type.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    List<ContactImportAddress> GetClientAddresses(int profileID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientIndividualList GetClientIndividuals(int entityID, int profileID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientPolicyList GetClientPolicies(int entityID, int profileID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientClaimList GetClientClaims(int entityID, int profileID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientNoteList GetClientNotes(int entityID, int profileID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientDocumentList GetClientDocuments(int entityID, int profileID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientCommentList GetClientComments(int entityID, int profileID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientUniqueDatumList GetClientUniqueData(int entityID, int profileID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientCertificateList GetClientCertificates(int entityID, int profileID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientSummaryWithDocTree GetClientSummaryWithDocTree(int entityID, int profileID);

    /// <summary>
    /// Declared in the client contract, this operation returns a ProspectSummary.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ProspectSummary GetProspectSummaryWithTree(int entityID, int profileID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ClientAssociatedEmailList GetAssociatedEmailAddresses(int entityID, int profileID);

    /// <summary>
    /// CreateNewClient takes a PxeServices.PxeSystem.Profile and reports the outcome only as a
    /// bool.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    bool CreateNewClient(PxeServices.PxeSystem.Profile newClientProfile);
  }
}
