using Microsoft.Win32;
using Newtonsoft.Json;
using PxeServices.PxeSystem;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace PXEPluginClient {
    /// <summary>
    /// Client for the pxeplugin web API. Each call reads the base address from the registry, sends
    /// the cached xe-auth token and blocks until the reply arrives. A reply whose inner status is
    /// not OK leaves the method's default value (null, 0, false or -1). A network failure, or a
    /// failing HTTP status on a GET, throws through the blocking wait instead.
    /// </summary>
    public class PXEPluginAPI {
        /// <summary>
        /// this constructor sets up the TLS and server cert validation used by the service calls
        /// </summary>
        public PXEPluginAPI() {
            // With this switch false, ServicePointManager uses the TLS versions the operating
            // system enables by default rather than a fixed protocol list.
            AppContext.SetSwitch("Switch.System.Net.DontEnableSystemDefaultTlsVersions", false);
            // ServicePointManager settings are static, so this callback applies to every
            // ServicePointManager-based request in the process, not only to this instance's. Every
            // new PXEPluginAPI assigns it again.
            ServicePointManager.ServerCertificateValidationCallback = (obj, certificate, chain, errors) => {
                // A server certificate is accepted only when there is no name mismatch, no chain
                // error and no missing certificate.
                return errors == SslPolicyErrors.None;
            };
        }

        // ********************************** PROPERTIES **********************************

            /// <summary>
             /// get or set the Special Role of this user (don't set unless you know what you are doing)
             /// </summary>
        public string SpecialRole { get; set; } = null;

        /// <summary>
        /// userName receiving connect, this must be cached for use during reconnects when token is invalid
        /// </summary>
        public string UserName { get { return credUserName; } }

        /// <summary>
        /// Password received from Connect, this must be cached for use during reconnects when token is invalid
        /// </summary>
        public string Password { get { return credPassword; } }

        // ********************************** PRIVATE ********************************************
        // field names for the xe-auth header
        private const string XEAUTHHEADER = "xe-auth";
        /// <summary>
        /// Registry.GetValue needs the full path starting with the root key name. It returns null
        /// when the key is missing and the supplied default when only the value is missing.
        /// </summary>
        private const string XEREGKEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\VELTEVIK\TorveRio\Install\";
        /// <summary>
        /// Preferred source of the service base address. XEURL is read only when this value is
        /// empty or whitespace.
        /// </summary>
        private const string XEWEBSERVICENAME = "WebServiceAddress";
        private const string XEAGENCYNAME = "AgencyName";
        private const string XEURL = "URL";

        // this will be the xe-auth token
        private string token;
        private string credUserName;
        private string credPassword;

        /// <summary>
         /// Connect to the specified service using agency name, user name and password
         /// </summary>
         /// <param name="username">user name for login</param>
         /// <param name="password">password for login</param>
         /// <returns>true when authentication is succesful, else false</returns>
        public bool Connect(string username, string password) {
            // cache these for a silent reconnect
            credUserName = username;
            // The credentials are stored before the auth call is made, so they stay cached even
            // when authentication fails. CallServer reuses them to reconnect after an Unauthorized
            // reply.
            credPassword = password;

            // split the username after a '\'
            string agencyName = username.Split('\\')[0];
            string newUserName = username.Split('\\')[1];

            // call the API to get our token
            Task<string> result = CallAuthServer(agencyName, newUserName, password);
            // Wait blocks until the auth reply arrives. A network failure or a non-success HTTP
            // status from the auth endpoint surfaces here as an AggregateException rather than as
            // a false return.
            result.Wait();

            // get useful content
            string tempToken = result.Result;

            // The auth endpoint answers with a JSON string, so the raw body keeps its surrounding
            // quotes: "\"abc123\"" becomes "abc123" after both Remove calls. Exactly one character
            // is cut from each end, whatever it is.
            if (!string.IsNullOrWhiteSpace(tempToken)) {
                // strip out '"' from the start of the token
                tempToken = tempToken.Remove(0, 1);

                // strip out '"' from the end of the token
                tempToken = tempToken.Remove(tempToken.Length - 1, 1);
            }

            // set the received token value
            token = tempToken;

            // A blank token counts as a failed login. It still replaces any earlier token, so
            // later calls send the blank value.
            return (!string.IsNullOrWhiteSpace(token));

        }

        /// <summary>
        /// call the API server to get the list of entities that this
        /// user is authorized to access
        /// </summary>
        /// <returns>an EntityList object or null if the call fails</returns>
        public EntityList GetEntities() {
            EntityList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            // GetServiceURL always ends in '/', so endpoint paths here start without one. The
            // registry is read again on every call, so a changed address takes effect on the next
            // request.
            url = url + "api/pxeplugin/getentities";

            // call the server to get the current user's entitylist
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if(response.StatusCode == HttpStatusCode.OK) {
                // Result is turned back into JSON text and then deserialized into the target type.
                // The same two-step read is used by every getter below. A non-OK status leaves
                // null.
                result = JsonConvert.DeserializeObject<EntityList>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
        /// call the API server to get the list of employees
        /// as an EmployeeList
        /// </summary>
        /// <returns>an EmployeeList object or null if the call fails</returns>
        public EmployeeList GetEmployees() {
            EmployeeList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/getemployees";

            // call the server to get the employeelist
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<EmployeeList>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
         /// Get the employee ID for the username
         /// </summary>
         /// <param name="userName"></param>
         /// <returns>the employee ID for the user</returns>
        public int GetEmployeeID(string userName) {
            // 0 is what the caller gets whenever the reply is not OK.
            int result = 0;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/getemployeeid?username=" + EscapeQueryValue(userName);

            // call the server to get the employee ID
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<int>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
        /// Call the API to get a list of ProfileTypes associated with this user
        /// </summary>
        /// <returns>ProfileTypeList</returns>
        public ProfileTypeList GetProfileTypeList() {
            ProfileTypeList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/getprofiletypelist";

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<ProfileTypeList>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
        /// Call the API to get a list of ProfileStatuses associated with this user
        /// </summary>
        /// <returns>ProfileStatusList</returns>
        public ProfileStatusList GetProfileStatusList() {
            ProfileStatusList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/getprofilestatuslist";

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<ProfileStatusList>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
         /// get the current entity of the user's session
         /// </summary>
         /// <param name="userName">Employee Username</param>
         /// <returns>current entity</returns>
        public Entity GetUserCurrentEntity(string userName) {
            Entity result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/getusercurrententity?username=" + EscapeQueryValue(userName);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<Entity>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
        /// set the last user entity to use for future calls
        /// </summary>
        /// <param name="userName">employee username</param>
        /// <param name="entityID">entity to use</param>
        public void SetUserCurrentEntity(string userName, int entityID) {
            // build the URL for the api endpoint
            string url = GetServiceURL();
            // The reply is discarded, so a failed update is not reported to the caller.
            url = url + "api/pxeplugin/setusercurrententity?username=" + EscapeQueryValue(userName) + "&entityid=" + entityID.ToString();

            // call the server
            ApiResponse response = CallServer(url);
        }

        /// <summary>
         /// Update the Print Date on a Document
         /// </summary>
         /// <param name="docID">the document to update</param>
         /// <param name="printDate">the new date</param>
        public void UpdateDocPrintDate(int docID, DateTime printDate) {
            // build the URL for the api endpoint
            string url = GetServiceURL();
            // The reply is discarded, so a failed update is not reported to the caller.
            url = url + "api/pxeplugin/UpdateDocPrintDate?docid=" + docID.ToString() + "&printdate=" + printDate.ToString();

            // call the server
            ApiResponse response = CallServer(url);
        }

        /// <summary>
        /// Call the API to get a template based on LE criteria
        /// </summary>
        /// <param name="entityID">agency</param>
        /// <param name="file">the template file path</param>
        /// <returns>document IDs of the template</returns>
        public int[] GetTemplate(int entityID, string file) {
            int[] result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/gettemplate?entityid=" + entityID.ToString() + "&file=" + EscapeQueryValue(file);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<int[]>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
        /// Check if the user has permissions to create LE Template
        /// </summary>
        /// <param name="uploadType"></param>
        /// <param name="entityID"></param>
        /// <param name="employeeID"></param>
        /// <param name="userName"></param>
        /// <returns>true if user has permissions else false</returns>
        public bool CheckLEPermissions(int uploadType, int entityID, int employeeID, string userName) {
            bool result = false;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/getchecklepermissions?uploadType="+ uploadType +"&entityID="+ entityID +"&employeeID="+ employeeID +"&userName="+ EscapeQueryValue(userName);

            // call the server
            ApiResponse response = CallServer(url);

            // if success read the result
            if (response.StatusCode == HttpStatusCode.OK) {
                // The cast unboxes Result and needs it to hold a bool. A null Result throws
                // NullReferenceException, and any other type throws InvalidCastException.
                result = (bool)response.Result;
            }

            return result;
        }

        /// <summary>
        /// Call the API to modify LE template
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="EmployeeID"></param>
        /// <param name="categoryID"></param>
        /// <param name="file"></param>
        /// <param name="docID"></param>
        /// <param name="userName"></param>
        /// <param name="tempath"></param>
        /// <param name="fileExtension"></param>
        public void ModifyTemplate(int entityID, int EmployeeID, int categoryID, string file, int docID,
            string userName, string tempath, string fileExtension) {
            // build the URL for the api endpoint
            string url = GetServiceURL();
            // The reply is discarded, so a failed change is not reported to the caller. Every
            // string value is escaped; the integers are appended as they are.
            url = url + "api/pxeplugin/getmodifytemplate?entityID="+ entityID +"&EmployeeID="+ EmployeeID +"&categoryID="+ categoryID +"&file="+ EscapeQueryValue(file) +"&docID="+ docID +"&userName="+ EscapeQueryValue(userName) + "&tempath="+ EscapeQueryValue(tempath) +"&fileExtension="+ EscapeQueryValue(fileExtension);

            // call the server
            ApiResponse response = CallServer(url);
        }

        /// <summary>
        /// Add LE input field tag
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="fieldTag"></param>
        public void InsertInputFieldTag(int entityID, string fieldTag) {
            // build the URL for the api endpoint
            string url = GetServiceURL();
            // The reply is discarded, so a failed insert is not reported to the caller.
            url = url + "api/pxeplugin/getinsertinputfieldtag?entityID="+ entityID +"&fieldTag="+ EscapeQueryValue(fieldTag);

            // call the server
            ApiResponse response = CallServer(url);
        }

        /// <summary>
        /// Call the API to get LE field type
        /// </summary>
        /// <param name="TemplateType"></param>
        /// <returns>List of LE Field Type</returns>
        public List<LEFieldType> GetLEFieldType(string TemplateType) {
            List<LEFieldType> result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/getlefieldtagtype?TemplateType=" + EscapeQueryValue(TemplateType);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<List<LEFieldType>>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
        /// Call the API to get LE field tags
        /// </summary>
        /// <param name="TemplateType"></param>
        /// <param name="CategoryType"></param>
        /// <returns>lists of LE Field Tag</returns>
        public List<LEFieldTag> GetLEFieldTags(string TemplateType, string CategoryType) {
            List<LEFieldTag> result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/getlefieldtags?TemplateType=" + EscapeQueryValue(TemplateType) + "&CategoryType=" + EscapeQueryValue(CategoryType);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<List<LEFieldTag>>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
        /// Call the API to get LE Unique Data Fields List
        /// </summary>
        /// <param name="entityID"></param>
        /// <returns></returns>
        public List<LEUniqueDataField> GetLEUniqueDataFields(int entityID) {
            List<LEUniqueDataField> result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/Getleuniquedatafields?entityID=" + entityID;

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<List<LEUniqueDataField>>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
        /// Call the API to get LE Input Field Tags
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="showAll"></param>
        /// <returns>List of LE Input Tags</returns>
        public List<LEInputTag> GetLEInputFieldTags(int entityID, bool showAll) {
            List<LEInputTag> result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            // showAll is sent as "True" or "False", the text bool.ToString produces.
            url = url + "api/pxeplugin/getleinputfieldtags?entityID=" + entityID + "&showAll=" + showAll.ToString();

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<List<LEInputTag>>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
        /// Call the API to get LE Template Categories
        /// </summary>
        /// <returns>list of LE Categories</returns>
        public List<LECategory> GetLETemplateCategories() {
            List<LECategory> result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/getletemplatecategories";

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<List<LECategory>>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
         /// get all the categories that the user can access for Documents
         /// </summary>
        public IList<PxeServices.Documents.DocCategory> GetCategories() {
            IList<PxeServices.Documents.DocCategory> result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/getcategories";

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                // Json.NET fills the IList interface with a List<T> instance.
                result = JsonConvert.DeserializeObject<IList<PxeServices.Documents.DocCategory>>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
        /// call this to upload a chunk of a file to the server
        /// </summary>
        /// <param name="entityID">the entity ID we are working within</param>
        /// <param name="fileSpec">the original file name - just the last bit</param>
        /// <param name="sequence">the sequence number</param>
        /// <param name="data">a character array of bytes to upload</param>
        public void UploadFile(int entityID, string fileSpec, int sequence, Byte[] data) {
            string url = GetServiceURL();
            // The anonymous object's property names entityid, filespec, seq and data become the
            // JSON keys the server reads, so renaming one changes the request. Base64 grows the
            // payload by a third: every 3 bytes become 4 characters, so 3000 bytes are sent as
            // 4000 characters. A null data array throws in Convert.ToBase64String. The reply is
            // not inspected, so a failed chunk is not reported to the caller.
            url = url + "api/pxeplugin/uploadfile";

            // convert the data to a 64bit encoded string and send it to the server
            PostServer(url, JsonConvert.SerializeObject(new { entityid = entityID, filespec=fileSpec, seq=sequence, data = Convert.ToBase64String(data) }));
        }

        /// <summary>
        /// add a file that is on the server to a TFile
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="filePath"></param>
        /// <param name="fileDesc"></param>
        /// <param name="ownerID"></param>
        /// <param name="refID"></param>
        /// <param name="refIDType"></param>
        /// <param name="groupID"></param>
        /// <param name="groupName"></param>
        public int AddServerFileToTFile(int entityID, String filePath, String fileDesc, int ownerID, int refID,
            PxeServices.Documents.TFObjectTypes refIDType, int groupID, String groupName) {

            // 0 is what the caller gets whenever the reply is not OK.
            int result = 0;

            // build the URL
            string url = GetServiceURL();
            url = url + "api/pxeplugin/addserverfiletotfile";

            // The anonymous object takes its JSON keys from these parameter names, so renaming a
            // parameter also renames the field the server receives. Json.NET writes the refIDType
            // enum as its number by default.
            ApiResponse response = PostServer(url, JsonConvert.SerializeObject(new {
                entityID,
                filePath,
                fileDesc,
                ownerID,
                refID,
                refIDType,
                groupID,
                groupName
            }));

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<int>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
         /// set the attachment count on a document by docid
         /// </summary>
         /// <param name="docID">the document to alter</param>
         /// <param name="attachmentCount">the attachment count to set</param>
        public bool SetAttachmentCount(int docID, int attachmentCount) {
            bool result = false;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/setattachmentcount?docid=" + docID.ToString() + "&attachmentCount=" + attachmentCount.ToString();

            // call the server
            ApiResponse response = CallServer(url);

            // if success read the result
            if (response.StatusCode == HttpStatusCode.OK) {
                // Same unboxing rule as CheckLEPermissions: Result must hold a bool or the cast
                // throws.
                result = (bool)response.Result;
            }
            return result;
        }

        /// <summary>
         /// Assign a category to a Document
         /// </summary>
         /// <param name="docID"></param>
         /// <param name="categoryID"></param>
         /// <returns>true if good</returns>
        public bool AssignCategory(int docID, int categoryID) {
            bool result = false;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/assigncategory?docid=" + docID.ToString() + "&categoryid=" + categoryID.ToString();

            // call the server
            ApiResponse response = CallServer(url);

            // if success read the result
            if (response.StatusCode == HttpStatusCode.OK) {
                // Same unboxing rule: a non-bool or null Result throws instead of returning false.
                result = (bool)response.Result;
            }
            return result;
        }

        /// <summary>
        /// Search for a profile by ID
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="profileID"></param>
        /// <param name="profileType"></param>
        /// <returns></returns>
        public PxeServices.Crm.ClientEmailSearchResultList ProfileSearch(int entityID, int profileID, string profileType) {
            PxeServices.Crm.ClientEmailSearchResultList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/profilesearch?entityid="+ entityID.ToString() +"&profileid="+ profileID.ToString() +"&profiletype="+ 
                  EscapeQueryValue(profileType);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ClientEmailSearchResultList>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Do a search for an email address (used for email upload)
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="emailSearch"></param>
        /// <returns></returns>
        public PxeServices.Crm.ClientEmailSearchResultList EmailSearch(int entityID, string emailSearch) {
            PxeServices.Crm.ClientEmailSearchResultList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/emailsearch?entityid=" + entityID.ToString() + "&email=" + EscapeQueryValue(emailSearch);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ClientEmailSearchResultList>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Get the Client Summary object
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="profileID"></param>
        /// <returns></returns>
        public PxeServices.Crm.ClientSummary GetClientSummary(int entityID, int profileID) {
            PxeServices.Crm.ClientSummary result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/getclientsummary?entityid=" + entityID.ToString() + "&profileid=" + profileID.ToString();

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ClientSummary>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Create a new client
        /// </summary>
        /// <param name="newClientProfile"></param>
        /// <returns>if new client has been created</returns>
        public bool CreateNewClient(Profile newClientProfile) {
            bool result = false;

            // build the URL
            string url = GetServiceURL();
            url = url + "api/pxeplugin/createnewclient";

            // The whole Profile is the request body, with its property names as JSON keys. The
            // inner status of the reply decides the result.
            ApiResponse response = PostServer(url, JsonConvert.SerializeObject(newClientProfile));

            // if success read the result
            if (response.StatusCode == HttpStatusCode.OK) {
                // Same unboxing rule: Result must hold a bool for an OK reply.
                result = (bool)response.Result;
            }

            return result;
        }

        /// <summary>
         /// creates a new contact
         /// </summary>
         /// <param name="newContactProfile">new contact profile</param>
         /// <returns></returns>
        public bool CreateNewContact(Profile newContactProfile) {
            bool result = false;

            //build the URL
            string url = GetServiceURL();
            url = url + "api/pxeplugin/createnewcontact";

            ApiResponse response = PostServer(url, JsonConvert.SerializeObject(newContactProfile));

            // if success read the result
            if (response.StatusCode == HttpStatusCode.OK) {
                // Same unboxing rule: Result must hold a bool for an OK reply.
                result = (bool)response.Result;
            }

            return result;
        }

        /// <summary>
        /// Creates a new individual for certain profile
        /// </summary>
        /// <param name="newIndividualProfile"></param>
        /// <param name="relationship"></param>
        /// <param name="parentProfileID"></param>
        /// <param name="linkToProfile"></param>
        /// <returns></returns>
        public bool CreateNewIndividual(Profile newIndividualProfile, string relationship, int parentProfileID, bool linkToProfile) {
            bool result = false;

            // build the URL
            string url = GetServiceURL();
            // relationship, parentProfileID and linkToProfile travel in the query string while the
            // profile travels as the body. bool.ToString gives "True" or "False" with a capital
            // letter.
            url = url + "api/pxeplugin/createnewindividual?relationship=" + EscapeQueryValue(relationship) + "&parentProfileID=" + parentProfileID.ToString()
                + "&linkToProfile=" + linkToProfile.ToString();

            ApiResponse response = PostServer(url, JsonConvert.SerializeObject(newIndividualProfile));

            // if success read the result
            if (response.StatusCode == HttpStatusCode.OK) {
                // Same unboxing rule: Result must hold a bool for an OK reply.
                result = (bool)response.Result;
            }

            return result;
        }

        /// <summary>
        /// Search Client
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        public PxeServices.Crm.ClientSearchResultList2 SimpleSearchExtClient(int entityID, string searchKey) {
            PxeServices.Crm.ClientSearchResultList2 result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/SimpleSearchExtClient?entityid=" + entityID.ToString() + "&searchKey=" + EscapeQueryValue(searchKey);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ClientSearchResultList2>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Search Prospect
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        public PxeServices.Crm.ProspectSearchResultList SimpleSearchExtProspect(int entityID, string searchKey) {
            PxeServices.Crm.ProspectSearchResultList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/SimpleSearchExtProspect?entityid=" + entityID.ToString() + "&searchKey=" + EscapeQueryValue(searchKey);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ProspectSearchResultList>(response.Result.ToString());
            }
            return result;

        }

        /// <summary>
        /// Search Contact
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        public PxeServices.Crm.ContactSearchResultList2 SimpleSearchExtContact(int entityID, string searchKey) {
            PxeServices.Crm.ContactSearchResultList2 result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/SimpleSearchExtContact?entityid=" + entityID.ToString() + "&searchKey=" + EscapeQueryValue(searchKey);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ContactSearchResultList2>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Search Individual
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        public PxeServices.Crm.IndividualSearchResultList2 SimpleSearchExtIndividual(int entityID, string searchKey) {
            PxeServices.Crm.IndividualSearchResultList2 result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/SimpleSearchExtIndividual?entityid=" + entityID.ToString() + "&searchKey=" + EscapeQueryValue(searchKey);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.IndividualSearchResultList2>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Search Policy
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        public PxeServices.Insurance.PolicySearchResultList SimpleSearchPolicy(int entityID, string searchKey) {
            PxeServices.Insurance.PolicySearchResultList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/SimpleSearchPolicy?entityid=" + entityID.ToString() + "&searchKey=" + EscapeQueryValue(searchKey);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Insurance.PolicySearchResultList>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Gets client summary and document tree
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="profileID"></param>
        /// <returns></returns>
        public PxeServices.Crm.ClientSummaryWithDocTree GetClientSummaryWithDocTree(int entityID, int profileID) {
            PxeServices.Crm.ClientSummaryWithDocTree result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/GetClientSummaryWithDocTree?entityid=" + entityID.ToString() + "&profileid=" + profileID.ToString();

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ClientSummaryWithDocTree>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Gets Prospect Summary & Tree
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="profileID"></param>
        /// <returns></returns>
        public PxeServices.Crm.ProspectSummary GetProspectSummaryWithTree(int entityID, int profileID) {
            PxeServices.Crm.ProspectSummary result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/GetProspectSummaryWithTree?entityid=" + entityID.ToString() + "&profileid=" + profileID.ToString();

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ProspectSummary>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Gets Client Addresses
        /// </summary>
        /// <param name="profileID"></param>
        /// <returns></returns>
        public List<PxeServices.Crm.ContactImportAddress> GetClientAddresses(int profileID) {
            List<PxeServices.Crm.ContactImportAddress> result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();
            url = url + "api/pxeplugin/GetClientAddresses?profileid=" + profileID.ToString();

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<List<PxeServices.Crm.ContactImportAddress>>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Client Import Contact
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        public PxeServices.Crm.ContactImportList ClientImportContacts(int entityID, string searchKey) {
            PxeServices.Crm.ContactImportList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/clientimportcontacts?entityid=" + entityID.ToString() + "&searchKey=" + EscapeQueryValue(searchKey);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ContactImportList>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Contact Import Contact
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        public PxeServices.Crm.ContactImportList ContactImportContacts(int entityID, string searchKey) {
            PxeServices.Crm.ContactImportList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/contactimportcontacts?entityid=" + entityID.ToString() + "&searchKey=" + EscapeQueryValue(searchKey);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ContactImportList>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Individual Import Contact
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        public PxeServices.Crm.ContactImportList IndividualImportContacts(int entityID, string searchKey) {
            PxeServices.Crm.ContactImportList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/individualimportcontacts?entityid=" + entityID.ToString() + "&searchKey=" + EscapeQueryValue(searchKey);

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ContactImportList>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Get Associated Email Address for a profile
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="profileID"></param>
        /// <returns></returns>
        public PxeServices.Crm.ClientAssociatedEmailList GetAssociatedEmailAddresses(int entityID, int profileID) {
            PxeServices.Crm.ClientAssociatedEmailList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/getassociatedemailaddresses?entityid=" + entityID.ToString() + "&profileID=" + profileID.ToString();

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.ClientAssociatedEmailList>(response.Result.ToString());
            }
            return result;

        }

        /// <summary>
        /// get all appointments between the dates
        /// </summary>
        /// <param name="startDate">the start date</param>
        /// <param name="endDate">the end date</param>
        /// <param name="includeDeleted">include deleted appointments</param>
        /// <returns>a list of appts between the dates</returns>
        public PxeServices.Crm.AppointmentList GetEmployeeAppointments(DateTime startDate, DateTime endDate, bool includeDeleted) {
            PxeServices.Crm.AppointmentList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/GetEmployeeAppointments?startdate=" + startDate.ToString()
                + "&enddate=" + endDate.ToString() + "&includedeleted=" + includeDeleted.ToString();

            // call the server
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Crm.AppointmentList>(response.Result.ToString());
            }
            return result;
        }

        /// <summary>
        /// Insert a note
        /// that is sent to a specific set of employees
        /// </summary>
        /// <param name="entityID">the entity to place this in</param>
        /// <param name="profileID">the profile to place this in</param>
        /// <param name="refID">the refID this refers to</param>
        /// <param name="refIDType">valid refID types are NoteRefID_Profile, NoteRefID_Opportunity and NoteRefID_Needs</param>
        /// <param name="note">the note to insert (include employees, modify date, note data and profile id)</param>
        /// <param name="employeeIDs">a list of employee ids to send the note to</param>
        /// <returns>the ID of the new note</returns>
        public int InsertNoteWIDs(int entityID, int profileID, int refID, int refIDType, PxeServices.Crm.Note note, List<int> employeeIDs) {
            // -1 is what the caller gets whenever the reply is not OK.
            int result = -1;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/InsertNoteWIDs?entityid=" + entityID.ToString()+ "&profileid=" + profileID.ToString()
                + "&refid=" + refID.ToString() + "&refidtype=" + refIDType.ToString();

            // The body is an object with "note" and "employeeIDs" keys taken from the variable
            // names. Renaming either variable changes the request.
            ApiResponse response = PostServer(url, JsonConvert.SerializeObject(new { note, employeeIDs }));

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<int>(response.Result.ToString());
            }

            return result;
        }

        /// <summary>
         /// Retrieve DocumentInfoList
         /// </summary>
         /// <param name="entityID"></param>
         /// <param name="profileID"></param>
         /// <param name="profileType"></param>
         /// <param name="startDate"></param>
         /// <param name="endDate"></param>
         /// <param name="showHidden"></param>
         /// <param name="tfCategoryID"></param>
         /// <returns></returns>
        public PxeServices.Documents.DocumentInfoList GetDocumentList(int entityID, int profileID, string profileType
            , string startDate, string endDate, bool showHidden, int tfCategoryID) {
            PxeServices.Documents.DocumentInfoList result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/getdocumentlist?entityid=" + entityID.ToString() + "&profileid=" + profileID.ToString();
            // startDate and endDate are passed through as text. They are escaped but not parsed,
            // so their format is whatever the caller supplies.
            url = url + "&profiletype=" + EscapeQueryValue(profileType) + "&startdate=" + EscapeQueryValue(startDate) + "&enddate=" + EscapeQueryValue(endDate);
            url = url + "&showhidden=" + showHidden.ToString() + "&tfcategoryid=" + tfCategoryID.ToString();

            // call the server to get the entire list
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                result = JsonConvert.DeserializeObject<PxeServices.Documents.DocumentInfoList>(response.Result.ToString());
            }

            return result;

        }

        /// <summary>
         /// Get DocumentChunk
         /// </summary>
         /// <param name="entityID"></param>
         /// <param name="itemID"></param>
         /// <param name="versionFlag"></param>
         /// <param name="employeeID"></param>
         /// <param name="lockFlag"></param>
         /// <param name="fileFetchID"></param>
         /// <param name="sequence"></param>
         /// <param name="chunkSize"></param>
         /// <param name="isCert"></param>
         /// <returns></returns>
        public PxeServices.Documents.DocumentChunk GetDocumentContents(int entityID, int itemID, bool versionFlag
            , int employeeID, bool lockFlag, string fileFetchID, int sequence, int chunkSize, bool isCert) {
            PxeServices.Documents.DocumentChunk result = null;

            // build the URL for the api endpoint
            string url = GetServiceURL();

            url = url + "api/pxeplugin/getdocumentcontents?entityid=" + entityID.ToString() + "&itemid=" + itemID.ToString();
            url = url + "&versionflag=" + versionFlag.ToString() + "&employeeid=" + employeeID.ToString();
            // fileFetchID is the only string here and the only value escaped. The numbers and
            // flags are appended through ToString.
            url = url + "&lockflag=" + lockFlag.ToString() + "&filefetchid=" + EscapeQueryValue(fileFetchID);
            url = url + "&sequence=" + sequence.ToString() + "&chunksize=" + chunkSize.ToString() + "&iscert=" + isCert.ToString();

            // call the server to get the document chunk
            ApiResponse response = CallServer(url);

            // if success deserialize the json
            if (response.StatusCode == HttpStatusCode.OK) {
                // One request returns one DocumentChunk. A non-OK reply leaves null.
                result = JsonConvert.DeserializeObject<PxeServices.Documents.DocumentChunk>(response.Result.ToString());
            }

            return result;

        }

        /// <summary>
        /// Call the auth server to get an auth token
        /// </summary>
        /// <param name="agencyName">agency name</param>
        /// <param name="userName">user name</param>
        /// <param name="password">password</param>
        /// <returns>the async result from the API call</returns>
        private Task<string> CallAuthServer(string agencyName, string userName, string password) {

            // build the URL for the api endpoint
            string url = GetServiceURL();
            // Each part is escaped so that characters such as '&' or '=' in the password cannot
            // split the query. This request carries no xe-auth header, because it is the one that
            // obtains the token.
            url = url + "api/PXEPluginauth/Get?agencyname=" + Uri.EscapeDataString(agencyName) + "&username=" + Uri.EscapeDataString(userName ?? string.Empty) + "&password=" + Uri.EscapeDataString(password ?? string.Empty);

            // set up the HttpClient
            HttpClient client = new HttpClient();

            // call the API
            Task<string> result = client.GetStringAsync(url);

            // The task is returned without waiting on it; Connect blocks on it.
            return result;
        }

        /// <summary>
        /// Get an endpoint after handling auth
        /// </summary>
        /// <param name="url">the API endpoint</param>
        /// <returns></returns>
        private ApiResponse CallServer(string url) {
            
            // call the API
            string resultJson = CallServerAsync(url).Result;
            // GetStringAsync throws on a non-success HTTP status, and .Result rethrows that inside
            // an AggregateException. Reaching this line therefore means the HTTP call succeeded,
            // and the Unauthorized test below reads the StatusCode the server put inside the JSON
            // body, not the HTTP status of the reply.
            ApiResponse resultObj = JsonConvert.DeserializeObject<ApiResponse>(resultJson);

            // if we are unauthorized then we need to re-authenticate and try again
            if (resultObj.StatusCode == HttpStatusCode.Unauthorized) {
                // reconnect to the server
                if (Connect(credUserName, credPassword)) {
                    // call the API again
                    resultJson = CallServerAsync(url).Result;
                    // The call is retried once at most. If the second reply is still Unauthorized,
                    // that reply is returned as it is. The reconnect re-splits the cached user
                    // name, so it throws if Connect never ran and credUserName is still null.
                    resultObj = JsonConvert.DeserializeObject<ApiResponse>(resultJson);
                }
            }

            // When Connect returns false, this is still the first Unauthorized response, and the
            // caller keeps its default result.
            return resultObj;
        }

        /// <summary>
        /// Post a request to an endpoint after handling auth
        /// </summary>
        /// <param name="url">the API endpoint</param>
        /// <param name="parms">the parms to post to the API</param>
        /// <returns></returns>
        private ApiResponse PostServer(string url, string parms) {

            // place to place the result
            ApiResponse result = null;

            // set up the HttpClient
            HttpClient client = new HttpClient();

            // add authentication token to http client header
            client.DefaultRequestHeaders.Add(XEAUTHHEADER, token);

            // set up the parameter (body) for the post
            HttpContent content = new StringContent(parms);

            // call the API
            var response = client.PostAsync(url, content);
            // The blocking wait throws an AggregateException on a network failure. An HTTP error
            // status does not throw here and is handled below. StringContent created without a
            // media type goes out as text/plain; charset=utf-8.
            response.Wait();

            // check for success
            HttpResponseMessage httpResponse = response.Result;

            // Unlike CallServer, this path makes no reconnect attempt. An expired token comes back
            // as an Unauthorized status, and the caller keeps its default result.
            if (httpResponse.IsSuccessStatusCode) {
                Task<string> readContent = httpResponse.Content.ReadAsStringAsync();
                readContent.Wait();
                string json = readContent.Result;
                // A successful HTTP reply holds the same ApiResponse wrapper that CallServer
                // reads, so a 200 reply can still carry a non-OK StatusCode inside.
                result = JsonConvert.DeserializeObject<ApiResponse>(json);
            } else {
                // carry the failing status code back to the caller
                result = new ApiResponse { StatusCode = httpResponse.StatusCode };
            }

            return result;
        }

        /// <summary>
        /// Get an endpoint after handling auth - return a task async
        /// </summary>
        /// <param name="url">the API endpoint</param>
        /// <returns>the task async</returns>
        private Task<string> CallServerAsync(string url) {

            // set up the HttpClient
            HttpClient client = new HttpClient();

            // add authentication token to http client header
            client.DefaultRequestHeaders.Add(XEAUTHHEADER, token);

            // A new HttpClient is built on each call, so a token replaced by a reconnect is sent
            // with the next request.
            Task<string> result = client.GetStringAsync(url);

            return result;
        }

        /// <summary>
        /// escape a value for use in a URL query string
        /// </summary>
        /// <param name="value">the value to escape</param>
        /// <returns>the escaped value, empty when the value is null</returns>
        private static string EscapeQueryValue(string value) {
            // A null value is sent as an empty parameter. Example: "a b&c" becomes "a%20b%26c", so
            // a space, '&' or '=' cannot end the parameter early or start a new one.
            return Uri.EscapeDataString(value ?? string.Empty);
        }

        /// <summary>
        /// get the API url from registry settings
        /// </summary>
        /// <returns> the web service address</returns>
        private string GetServiceURL() {
            // get the service address setting
            string resultUrl = string.Empty;

            // get the URL 
            object tempKeyValue = Registry.GetValue(XEREGKEY, XEWEBSERVICENAME, string.Empty);

            // if found
            if (tempKeyValue != null) {
                // A missing key gives null here, and a missing value gives the empty default. Both
                // leave resultUrl empty, so the XEURL fallback is tried.
                resultUrl = tempKeyValue.ToString();
            }

            // if no URL try the old URL
            if (!string.IsNullOrWhiteSpace(resultUrl)) {
                resultUrl = resultUrl.ToLower().Replace("pxeservices", "pxemain");

                // force https
                if (resultUrl.StartsWith("http:")) {
                    // Only addresses that start with "http:" are rewritten. One already starting
                    // with "https:" is left as it is.
                    resultUrl = resultUrl.Replace("http", "https");
                }
            } else {
                // get the URL 
                tempKeyValue = Registry.GetValue(XEREGKEY, XEURL, string.Empty);

                // if found
                if (tempKeyValue != null) {
                    resultUrl = tempKeyValue.ToString();
                }
                
                // if there is a address we add pxemain to the end of it and force https
                if(!string.IsNullOrWhiteSpace(resultUrl)) {
                    resultUrl = "https://" + resultUrl + "/pxemain";
                }
            }

            // check to see if we have a '/' at end of service, add if not
            if(!resultUrl.EndsWith("/")) {
                // Every endpoint path is appended without a leading slash, so the base must end in
                // one. When neither registry value is set, the result is just "/".
                resultUrl += "/";
            }

            return resultUrl;
        }
    }
}
