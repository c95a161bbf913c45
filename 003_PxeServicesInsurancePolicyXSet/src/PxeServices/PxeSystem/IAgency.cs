/*
 * Declares the agency operations of the service: entities and the user's current entity,
 * employees, profile types and statuses, and the LE templates, tags and fields with their upload
 * and permission checks. Every operation answers an unexpected error with a PxeServiceFault.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PxeServices.PxeSystem
{
  /// <summary>
  /// The same contract namespace as IDiagnostics, ILegacy, ISession and
  /// MessageHeaderHelper.Namespace.
  /// </summary>
  [ServiceContract(Namespace = "http://TorveRio.com")]
  public interface IAgency
  {
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    EntityList GetEntities();

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    Entity GetUserCurrentEntity(string sUserName);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    void SetUserCurrentEntity(string sUserName, int iEntityID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    EmployeeList GetEmployees();

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    int GetEmployeeID(string sUserName);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ProfileTypeList GetProfileTypeList();

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    ProfileStatusList GetProfileStatusList();

    /// <summary>
    /// These LE operations return plain List&lt;T&gt;, so their replies use default collection
    /// contracts rather than named list types.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    List<LECategory> GetLETemplateCategories();

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    List<LEInputTag> GetLEInputFieldTags(int entityID, bool showAll);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    List<LEUniqueDataField> GetLEUniqueDataFields(int entityID);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    List<LEFieldTag> GetLEFieldTags(string TemplateType, string CategoryType);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    List<LEFieldType> GetLEFieldType(string TemplateType);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    void InsertInputFieldTag(int entityID, string fieldTag);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    int[] GetTemplate(int entityID, string file);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    void ModifyTemplate(int entityID, int EmployeeID, int categoryID, string file, int docID, string userName, string tempath, string fileExtension);

    /// <summary>
    /// The template's bytes travel with a sequence number; the chunk size is up to the caller.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    void UploadTemplate(long entityID, string filespec, int sequence, byte[] data);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    bool CheckLEPermissions(int uploadType, int entityID, int employeeID, string userName);

    [OperationContract]
    [FaultContract(typeof(PxeServiceFault))]
    void UpdateDocPrintDate(int docID, DateTime dt);
  }
}
