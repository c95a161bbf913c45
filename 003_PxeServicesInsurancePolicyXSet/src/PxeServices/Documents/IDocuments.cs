/*
 * Declares the document operations of the service: search, list a profile's documents and read a
 * document's contents, each answering an unexpected error with a PxeServiceFault.
 */
using System.ServiceModel;

namespace PxeServices.Documents
{
  [ServiceContract(Namespace = "http://docservices.example")]
  public interface IDocuments
  {
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    DocumentSearchResultList SimpleSearch(int entityID, string searchKey);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    DocumentInfoList GetDocumentList(long entityID, long profileID, string profileType, string startDate, string endDate, bool showHidden, int tfCategoryID);

    /// <summary>
    /// Contents come a DocumentChunk at a time; the FileFetchID of one chunk is what goes back as
    /// fileFetchID for the next piece of the same fetch.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    DocumentChunk GetDocumentContents(long entityID, int itemID, bool versionFlag, int employeeID, bool lockFlag, string fileFetchID, int sequence, int chunkSize, bool isCert);
  }
}
