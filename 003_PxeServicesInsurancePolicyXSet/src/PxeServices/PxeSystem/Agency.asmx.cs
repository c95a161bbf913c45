/*
 * Serves agency data to service callers. Almost every operation creates a new CallContext, builds
 * a SqlCommand and runs it through context.Agency.DatabaseProxy. It then copies each row into a
 * result object, looking up column ordinals once before the read loop. Reads cover entities,
 * employees, profile lookups, letter-editor tags and fields, and template IDs; writes use stored
 * procedures or a direct UPDATE through ExecuteNonQuery. UploadTemplate writes chunked bytes into
 * a per-entity template folder on disk, and IsInsideFolder rejects names that resolve outside that
 * folder. CheckLEPermissions instead passes its inputs, with an agency looked up by name, to a
 * template manager.
 */
namespace PxeServices.PxeSystem {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Data;
    using System.Data.SqlClient;
    using PxeServices.Wcf;
    using System.ServiceModel;
    using System.ServiceModel.Activation;

    /// <summary>
    /// Allowed compatibility mode lets the service run whether or not the host turns on ASP.NET
    /// compatibility. The ServiceBehavior namespace sets the XML namespace used for the service in
    /// its metadata.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(Namespace = "http://TorveRio.com")]
    public class Agency : IAgency
    {
        #region Entities

        /// <summary>reads the entity list for a particular agency</summary>
        /// <returns>entities</returns>
        public EntityList GetEntities()
        {

            CallContext context = null;
            SqlCommand mcom;
            Entity entity;
            EntityList entityList;
            int entityIDIndex;
            int entityNameIndex;

            // The agency, and with it the database proxy, comes from a CallContext created for
            // this call only; nothing from it outlives the method.
            context = new CallContext();
            // There is no WHERE clause, so every Entity row that joins to a Profile is returned,
            // named by the profile's FName. An entity without a matching Profile row is dropped by
            // the inner join.
            mcom = new SqlCommand(@"SELECT E.EntityID, P.FName AS EntityName FROM Entity E INNER JOIN Profile P ON E.ProfileID = P.ProfileID");

            entityList = new EntityList();

            // The using block disposes the reader both on normal exit and when a read throws
            // partway through the rows.
            using (IDataReader drdEntity = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                // Ordinals are resolved once, before the loop. A renamed or missing column makes
                // GetOrdinal throw before any row is read.
                entityIDIndex = drdEntity.GetOrdinal("EntityID");
                entityNameIndex = drdEntity.GetOrdinal("EntityName");

                while (drdEntity.Read() == true)
                {
                    entity = new Entity();

                    entity.ID = drdEntity.GetInt16(entityIDIndex);
                    entity.Name = drdEntity.GetString(entityNameIndex);

                    entityList.Add(entity);
                }
            }

            // An empty result set gives an empty list, not null.
            return entityList;
        }

        /// <summary>reads the current entity of a user</summary>
        /// <returns>entity, or null when the user has none</returns>
        public Entity GetUserCurrentEntity(string sUserName)
        {

            CallContext context = null;
            SqlCommand mcom;
            SqlParameter param;
            Entity entity;

            context = new CallContext();

            // Joins the user's AGYUserEntity row through Entity to Profile to get the display
            // name. The setter below goes through the sAGY_SetUserEntity procedure instead of
            // touching this table directly.
            mcom = new SqlCommand(@"SELECT UE.EntityID, P.FName AS EntityName FROM AGYUserEntity UE INNER JOIN Entity E ON UE.EntityID = E.EntityID INNER JOIN Profile P ON E.ProfileID = P.ProfileID WHERE UE.UserName = @UserName");
            // The parameter size is taken from the user name's own length, so a null user name
            // throws NullReferenceException here, before any query runs.
            param = mcom.Parameters.Add("@UserName", SqlDbType.VarChar, sUserName.Length);
            param.Value = sUserName;

            using (IDataReader drdEntity = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                // Only the first row is read. If a user has several AGYUserEntity rows, the one
                // returned depends on the database's row order; when there are no rows, the method
                // falls through to the null return.
                if (drdEntity.Read() == true)
                {
                    entity = new Entity();

                    entity.ID = drdEntity.GetInt32(drdEntity.GetOrdinal("EntityID"));
                    entity.Name = drdEntity.GetString(drdEntity.GetOrdinal("EntityName"));
                    return entity;
                }
            }
            return null;
        }

        public void SetUserCurrentEntity(string sUserName, int iEntityID)
        {

            CallContext context = null;
            SqlCommand mcom;
            SqlParameter param;

            context = new CallContext();

            // The user name and entity ID reach sAGY_SetUserEntity positionally. Whether an
            // existing row is replaced or another one added is decided inside that procedure.
            mcom = new SqlCommand(@"EXEC sAGY_SetUserEntity @UserName, @EntityID");
            param = mcom.Parameters.Add("@UserName", SqlDbType.VarChar, sUserName.Length);
            param.Value = sUserName;

            param = mcom.Parameters.Add("@EntityID", SqlDbType.Int);
            param.Value = iEntityID;

            // The affected-row count from ExecuteNonQuery is discarded, so the caller gets no
            // signal about whether anything changed.
            context.Agency.DatabaseProxy.ExecuteNonQuery(mcom);
        }
        #endregion

        #region Employees

        /// <summary>reads the employee list for a particular agency</summary>
        /// <returns>employees</returns>
        public EmployeeList GetEmployees()
        {

            CallContext context;
            SqlCommand mcom;
            Employee employee;
            EmployeeList employeeList;
            int empIDIndex;
            int nameIndex;

            context = new CallContext();
            // Lists only profiles that are active, not hidden and not flagged deleted. They are
            // sorted by the full name that dbo.fSYS_FullName builds from the first, middle and
            // last names.
            mcom = new SqlCommand(@"SELECT E.EmployeeID, dbo.fSYS_FullName(P.FName, P.MName, P.LName) AS Name FROM Employee E INNER JOIN Profile P ON E.ProfileID = P.ProfileID WHERE P.ActiveInd = 1 AND E.HideInd = 0 AND P.DeleteFlag <> 1 ORDER BY Name");

            employeeList = new EmployeeList();
            using (IDataReader drdEmployee = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                empIDIndex = drdEmployee.GetOrdinal("EmployeeID");
                nameIndex = drdEmployee.GetOrdinal("Name");

                // Employees are appended in the Name order the query returns, so the list keeps
                // that sort.
                while (drdEmployee.Read() == true)
                {
                    employee = new Employee();

                    employee.ID = drdEmployee.GetInt16(empIDIndex);
                    employee.Name = drdEmployee.GetString(nameIndex);

                    employeeList.Add(employee);
                }
            }
            return employeeList;
        }
        /// <summary>method to get Employee ID</summary>
        /// <param name="sUserName">user name</param>
        public int GetEmployeeID(string sUserName)
        {

            CallContext context = null;
            SqlCommand mcom;
            SqlParameter param;
            // Starts at 1, so a user name that matches no Employee row returns employee ID 1
            // rather than zero or an error.
            short employeeID = 1;

            context = new CallContext();
            // TOP 1 has no ORDER BY, so if several employees share a LogonUID, any one of them may
            // be returned.
            mcom = new SqlCommand(@"SELECT TOP 1 E.EmployeeID FROM Employee E INNER JOIN Profile P ON P.ProfileID = E.ProfileID WHERE P.LogonUID = @UserName");

            param = mcom.Parameters.Add("@UserName", SqlDbType.VarChar, sUserName.Length);
            param.Value = sUserName;

            using (IDataReader drd = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                int idIndex = 0;
                // The ordinal can be read before Read because the column schema is available as
                // soon as the reader opens.
                idIndex = drd.GetOrdinal("EmployeeID");

                if (drd.Read() == true)
                {
                    employeeID = drd.GetInt16(idIndex);
                }
            }
            // The 16-bit value widens to int. For example, a stored 42 returns 42, and a user with
            // no row returns the initial 1.
            return Convert.ToInt32(employeeID);
        }
        #endregion

        #region Lookups

        /// <summary>reads the profile type list</summary>
        /// <returns>profile types</returns>
        public ProfileTypeList GetProfileTypeList()
        {
            var context = new CallContext();

            // Joins each profile type to its profile class so that ClassType and ClassName come
            // with it. A type whose ProfileClassID has no ProfileClass row is left out.
            var mcom = new SqlCommand(@"SELECT ProfileTypeID, [Description], ClassType, ClassName FROM dbo.ProfileType PT INNER JOIN dbo.ProfileClass PC ON PT.ProfileClassID = PC.ProfileClassID ORDER BY [Description]");


            var profileTypeList = new ProfileTypeList();

            using (IDataReader drd = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                int idIndex = 0;
                idIndex = drd.GetOrdinal("ProfileTypeID");

                int descriptionIndex = 0;
                descriptionIndex = drd.GetOrdinal("Description");

                int classTypeIndex = 0;
                classTypeIndex = drd.GetOrdinal("ClassType");

                int classNameIndex = 0;
                classNameIndex = drd.GetOrdinal("ClassName");

                while (drd.Read() == true)
                {
                    var profileType = new ProfileType();

                    profileType.ID = drd.GetInt16(idIndex);
                    profileType.Description = drd.GetString(descriptionIndex);
                    profileType.ClassType = drd.GetString(classTypeIndex);
                    profileType.ClassName = drd.GetString(classNameIndex);

                    profileTypeList.Add(profileType);
                }
            }
            return profileTypeList;
        }
        /// <summary>reads the profile status list</summary>
        /// <returns>profile statuses</returns>
        public ProfileStatusList GetProfileStatusList()
        {
            var context = new CallContext();
            var mcom = new SqlCommand(@"SELECT ProfileStatusID, [Description] FROM dbo.ProfileStatus ORDER BY [Description]");
            var profileStatusList = new ProfileStatusList();

            using (IDataReader drd = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                int idIndex = 0;
                idIndex = drd.GetOrdinal("ProfileStatusID");

                int descriptionIndex = 0;
                descriptionIndex = drd.GetOrdinal("Description");

                while (drd.Read() == true)
                {
                    var profileStatus = new ProfileStatus();

                    // ProfileStatusID is read with GetByte, so the column has to come back as a
                    // single-byte integer such as SQL Server tinyint.
                    profileStatus.ID = drd.GetByte(idIndex);
                    profileStatus.Description = drd.GetString(descriptionIndex);

                    profileStatusList.Add(profileStatus);
                }
            }
            return profileStatusList;
        }
        #endregion
        #region Letter Editor

        /// <summary>Gets the letter template categories from the databas</summary>
        /// <returns>The list of letter categories</returns>
        public List<LECategory> GetLETemplateCategories()
        {

            CallContext context = null;
            SqlCommand mcom;
            List<LECategory> lstLECategory = new List<LECategory>();

            context = new CallContext();
            // Neither filtered nor ordered: every LECategory row is returned in whatever order the
            // database yields.
            mcom = new SqlCommand(@"SELECT LECategoryID, Category FROM dbo.LECategory");

            using (IDataReader drdLECategory = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                int idIndex = drdLECategory.GetOrdinal("LECategoryID");
                int categoryIndex = drdLECategory.GetOrdinal("Category");

                while (drdLECategory.Read() == true)
                {
                    LECategory objCat = new LECategory();
                    objCat.ID = drdLECategory.GetInt32(idIndex);
                    objCat.Category = drdLECategory.GetString(categoryIndex);
                    lstLECategory.Add(objCat);
                }
            }
            return lstLECategory;
        }

        /// <summary>Gets the letter tags that are allowed be added to input fields</summary>
        /// <returns>A list of tags to be inserted in template via input fields</returns>
        public List<LEInputTag> GetLEInputFieldTags(int entityID, bool showAll)
        {

            CallContext context = null;
            SqlCommand mcom;
            List<LEInputTag> lsttag = new List<LEInputTag>();

            context = new CallContext();
            // The first pass reads the agency database's own LEInputTag table, sorted
            // alphabetically by tag.
            mcom = new SqlCommand(@"SELECT InputTagID, InputTag FROM dbo.LEInputTag ORDER BY InputTag");
            using (IDataReader drdfieldtag = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                int idIndex = drdfieldtag.GetOrdinal("InputTagID");
                int tagIndex = drdfieldtag.GetOrdinal("InputTag");

                while (drdfieldtag.Read() == true)
                {
                    LEInputTag objfieldtag = new LEInputTag();
                    objfieldtag.InputTagID = drdfieldtag.GetInt32(idIndex);
                    objfieldtag.InputTag = drdfieldtag.GetString(tagIndex);
                    lsttag.Add(objfieldtag);
                }
            }

            // When showAll is set, the PHXSYS database's LEInputTag rows are appended after the
            // agency's rows, in ID order. The two sets are not merged or de-duplicated, so a tag
            // present in both appears twice.
            if (showAll == true)
            {
                // That table names its key LEInputTagID, so the ordinal lookup below uses that
                // name while still filling the same InputTagID property.
                mcom = new SqlCommand(@"SELECT LEInputTagID, InputTag FROM PHXSYS.dbo.LEInputTag ORDER BY LEInputTagID");
                using (IDataReader drdfieldtag = context.Agency.DatabaseProxy.ExecuteReader(mcom))
                {
                    int idIndex = drdfieldtag.GetOrdinal("LEInputTagID");
                    int tagIndex = drdfieldtag.GetOrdinal("InputTag");

                    while (drdfieldtag.Read() == true)
                    {
                        LEInputTag objfieldtag = new LEInputTag();
                        objfieldtag.InputTagID = drdfieldtag.GetInt32(idIndex);
                        objfieldtag.InputTag = drdfieldtag.GetString(tagIndex);
                        lsttag.Add(objfieldtag);
                    }
                }
            }

            return lsttag;
        }

        /// <summary>Gets the list of unique data fields for the letter editor</summary>
        /// <returns>The list of Unique Data Fields</returns>
        public List<LEUniqueDataField> GetLEUniqueDataFields(int entityID)
        {

            CallContext context = null;
            SqlCommand mcom;
            SqlParameter param;

            context = new CallContext();
            // Maps the procedure's @EntityID argument to the local @entity parameter by name. The
            // procedure's result must include ProfileClass, GroupName, FieldName and
            // UniqueDataFieldID columns.
            mcom = new SqlCommand(@"EXEC sLE_GetUniqueDataFields @EntityID = @entity");

            List<LEUniqueDataField> listUdf = new List<LEUniqueDataField>();

            param = mcom.Parameters.Add("@entity", SqlDbType.Int);
            param.Value = entityID;

            using (IDataReader drdUdf = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                int profileClassIndex = drdUdf.GetOrdinal("ProfileClass");
                int groupNameIndex = drdUdf.GetOrdinal("GroupName");
                int fieldNameIndex = drdUdf.GetOrdinal("FieldName");
                int uniqueDataFieldIndex = drdUdf.GetOrdinal("UniqueDataFieldID");

                while (drdUdf.Read() == true)
                {
                    LEUniqueDataField udf = new LEUniqueDataField();
                    udf.ProfileClass = drdUdf.GetString(profileClassIndex);
                    udf.GroupName = drdUdf.GetString(groupNameIndex);
                    udf.FieldName = drdUdf.GetString(fieldNameIndex);
                    // UniqueDataFieldID is read as a 16-bit integer; the other three columns are
                    // read as strings.
                    udf.UniqueDataFieldID = drdUdf.GetInt16(uniqueDataFieldIndex);
                    listUdf.Add(udf);
                }
            }

            return listUdf;
        }



        /// <summary>Gets the available merge fields for the template type and verifies that they can be used with the choosen category type</summary>
        /// <param name="TemplateType">The selected template type for the letter editor template</param>
        /// <param name="CategoryType">The selected category type for the letter editor template</param>
        /// <returns>A list of field descriptions</returns>
        public List<LEFieldTag> GetLEFieldTags(string TemplateType, string CategoryType)
        {

            CallContext context = null;
            SqlCommand mcom;
            SqlParameter param;

            context = new CallContext();
            // Both filters must match as the database collation compares them, and rows come back
            // in no particular order.
            mcom = new SqlCommand(@"SELECT TemplateType, CategoryType, MergeFieldDisplay, InternalTagDescription FROM PHXSYS.dbo.LEFieldTags WHERE TemplateType = @tempType AND CategoryType = @catType");
            List<LEFieldTag> ltag = new List<LEFieldTag>();

            param = mcom.Parameters.Add("@tempType", SqlDbType.VarChar, TemplateType.Length);
            param.Value = TemplateType;

            param = mcom.Parameters.Add("@catType", SqlDbType.VarChar, CategoryType.Length);
            param.Value = CategoryType;

            using (IDataReader drdMF = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                int TempColIndex = drdMF.GetOrdinal("TemplateType");
                int CatColIndex = drdMF.GetOrdinal("CategoryType");
                int TagColIndex = drdMF.GetOrdinal("MergeFieldDisplay");
                int DescColIndex = drdMF.GetOrdinal("InternalTagDescription");

                while (drdMF.Read() == true)
                {
                    LEFieldTag tag = new LEFieldTag();
                    tag.TemplateType = drdMF.GetString(TempColIndex);
                    tag.CategoryType = drdMF.GetString(CatColIndex);
                    // MergeFieldDisplay and InternalTagDescription land in FieldDisplayName and
                    // FieldDescription; the two type columns keep their names.
                    tag.FieldDisplayName = drdMF.GetString(TagColIndex);
                    tag.FieldDescription = drdMF.GetString(DescColIndex);
                    ltag.Add(tag);
                }
            }

            return ltag;
        }
        /// <summary>Gets the valid category types for a given template type</summary>
        /// <param name="TemplateType">The selected template type for the letter editor template</param>
        /// <returns>A list of valid category types (typically A Sidebar, A Notice, and a Letter)</returns>
        public List<LEFieldType> GetLEFieldType(string TemplateType)
        {

            CallContext context = null;
            SqlCommand mcom;
            SqlParameter param;

            context = new CallContext();
            // GROUP BY on both selected columns returns each (TemplateType, CategoryType) pair
            // once. For example, ten tag rows spread over three categories give three results.
            mcom = new SqlCommand(@"SELECT TemplateType, CategoryType FROM PHXSYS.dbo.LEFieldTags WHERE TemplateType = @tempType GROUP BY TemplateType, CategoryType");
            List<LEFieldType> ltag = new List<LEFieldType>();

            param = mcom.Parameters.Add("@tempType", SqlDbType.VarChar, TemplateType.Length);
            param.Value = TemplateType;

            using (IDataReader drdMF = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {
                int TempColIndex = drdMF.GetOrdinal("TemplateType");
                int CatColIndex = drdMF.GetOrdinal("CategoryType");

                while (drdMF.Read() == true)
                {
                    LEFieldType tag = new LEFieldType();
                    tag.TemplateType = drdMF.GetString(TempColIndex);
                    tag.CategoryType = drdMF.GetString(CatColIndex);
                    ltag.Add(tag);
                }
            }

            return ltag;
        }

        /// <summary>Inserts a custom input field tag into the system db</summary>
        /// <param name="entityID">entityID</param>
        /// <param name="fieldTag">fieldTag</param>
        public void InsertInputFieldTag(int entityID, string fieldTag)
        {
            CallContext context = null;
            SqlCommand mcom;
            SqlParameter param;

            context = new CallContext();
            // The entity ID and tag text reach sLE_InputTags_Insert positionally; any handling of
            // duplicate tags happens inside that procedure.
            mcom = new SqlCommand(@"EXEC sLE_InputTags_Insert @entityID, @fieldTag");


            param = mcom.Parameters.Add("@entityID", SqlDbType.Int);
            param.Value = entityID;

            param = mcom.Parameters.Add("@fieldTag", SqlDbType.VarChar, fieldTag.Length);
            param.Value = fieldTag;

            context.Agency.DatabaseProxy.ExecuteNonQuery(mcom);
        }

        #endregion
        #region Template Maintainence

        /// <summary>Gets the template id for the given template filename</summary>
        /// <param name="file">String name of the template file</param>
        /// <returns>Template ID and category ID</returns>
        public int[] GetTemplate(int entityID, string file)
        {

            CallContext context = null;
            SqlCommand mcom;
            SqlParameter param;

            context = new CallContext();
            // UPPER on both sides makes the name match case-insensitive, so 'Renewal.doc' matches
            // a stored 'RENEWAL.DOC'. The EntityID filter keeps out other entities' templates, and
            // TOP 1 returns at most one row.
            mcom = new SqlCommand(@"SELECT TOP 1 LETemplateID, LECategoryID FROM dbo.LETemplate WHERE UPPER(Description) = UPPER(@TemplateName) AND EntityID = @EntityID");
            // Index 0 holds the template ID and index 1 the category ID. Both start at 0, so a
            // file name with no match returns {0, 0}.
            int[] tempVal = new int[2];

            param = mcom.Parameters.Add("@TemplateName", SqlDbType.VarChar, file.Length);
            param.Value = file;

            param = mcom.Parameters.Add("@EntityID", SqlDbType.Int);
            param.Value = entityID;

            using (IDataReader drdMF = context.Agency.DatabaseProxy.ExecuteReader(mcom))
            {

                int TempColIndex = drdMF.GetOrdinal("LETemplateID");
                int CatColIndex = drdMF.GetOrdinal("LECategoryID");

                // Because of TOP 1 this loop runs at most once, overwriting the two zeros with
                // that row's values.
                while (drdMF.Read() == true)
                {
                    tempVal[0] = drdMF.GetDefaultableInt32(TempColIndex, 0);
                    tempVal[1] = drdMF.GetDefaultableInt32(CatColIndex, 0);
                }
            }
            return tempVal;

        }

        /// <summary>Modify a previously uploaded template</summary>
        /// <param name="entityID">Entity ID of the user</param>
        /// <param name="EmployeeID">Employee ID of the user</param>
        /// <param name="categoryID">Category ID</param>
        /// <param name="file">String filename for the template</param>
        /// <param name="docID">The docID in LETemplate table</param>
        public void ModifyTemplate(int entityID, int EmployeeID, int categoryID, string file, int docID, string userName, string tempath, string fileExtension)
        {

            CallContext context = null;
            SqlCommand mcom;
            SqlParameter param;

            context = new CallContext();
            // Takes six positional arguments. EntityID and EmployeeID are declared SmallInt even
            // though they arrive as int.
            mcom = new SqlCommand(@"EXEC sTM_ModifyTemplate @EntityID, @EmployeeID, @CategoryID, @FileName, @ActiveInd, @DocID");

            param = mcom.Parameters.Add("@EntityID", SqlDbType.SmallInt);
            param.Value = entityID;

            param = mcom.Parameters.Add("@EmployeeID", SqlDbType.SmallInt);
            param.Value = EmployeeID;

            param = mcom.Parameters.Add("@CategoryID", SqlDbType.Int);
            param.Value = categoryID;

            param = mcom.Parameters.Add("@FileName", SqlDbType.VarChar, file.Length);
            param.Value = file;

            // The modified template is always marked active; callers have no way to pass another
            // ActiveInd.
            param = mcom.Parameters.Add("@ActiveInd", SqlDbType.TinyInt);
            param.Value = 1;

            param = mcom.Parameters.Add("@DocID", SqlDbType.Int);
            param.Value = docID;

            context.Agency.DatabaseProxy.ExecuteNonQuery(mcom);

        }

        /// <summary>Uploades a template file to the web service</summary>
        /// <param name="filespec">Name of the file to save</param>
        /// <param name="sequence">sequence number of the chunk to be processed; 0 creates a new file</param>
        /// <param name="data">Byte array of file data</param>
        public void UploadTemplate(long entityID, string filespec, int sequence, byte[] data)
        {
            string uploadFolder, filePath;

            System.IO.FileStream stream = null;

            CallContext context = null;

            context = new CallContext();

            // The entity ID is zero-padded to at least three digits: 7 gives Templates\007\, while
            // 1234 gives Templates\1234\.
            string relativeFolder = "Templates\\" + entityID.ToString("000") + "\\";
            
            // ResolvePath turns the relative folder into a physical location for this agency, and
            // filespec is then appended directly to that string.
            uploadFolder = context.Agency.ResolvePath(relativeFolder);

            filePath = uploadFolder + filespec;

            // Rejects a filespec whose full path lands outside the entity's template folder, such
            // as ..\008\x.doc. The check happens before any file is deleted or opened.
            if (!IsInsideFolder(uploadFolder, filePath))
            {
                throw new ArgumentException("The file name must refer to a file inside the template folder.", "filespec");
            }

            // Sequence 0 starts a fresh upload, so an earlier file with the same name is removed
            // first. Without this, CreateNew below would throw IOException because the file
            // already exists.
            if (sequence == 0 && System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }


            // Chunks must arrive in order: 0 creates the file and every other sequence appends its
            // bytes to the end. The number is only compared with zero and never used as an offset.
            // A nonzero chunk for a file that does not exist yet creates it, because
            // FileMode.Append creates missing files.
            if (sequence == 0)
            {
                stream = new System.IO.FileStream(filePath, System.IO.FileMode.CreateNew);
            }
            else
            {
                stream = new System.IO.FileStream(filePath, System.IO.FileMode.Append);
            }

            // write file data
            stream.Write(data, 0, data.Length);
            // close stream
            stream.Close();
        }

        /// <summary>
        /// Returns true only when path resolves to something strictly below folder. It compares
        /// normalized full paths, ignoring case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string baseFull = System.IO.Path.GetFullPath(folder);
            // The trailing separator stops a sibling such as ...\007x\a.doc from passing as inside
            // ...\007.
            if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += System.IO.Path.DirectorySeparatorChar;
            }
            string pathFull = System.IO.Path.GetFullPath(path);
            // The length must be strictly greater, so the folder itself is not accepted as a file
            // inside it. For example, base C:\T\007\ and path C:\T\007\..\008\a.doc normalize to
            // C:\T\008\a.doc, which does not start with the base, so the result is false.
            return pathFull.Length > baseFull.Length && pathFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Letter Editor

        /// <summary>Checks a set of permissions against the current user security;  Used to check LetterEditor functions.</summary>
        /// <param name="uploadType">Letter Type to check (Default, Entity, Employee)</param>
        /// <param name="entityID">Entity ID of the user</param>
        /// <param name="employeeID">Employee ID of the user</param>
        /// <param name="userName">Username of the current session</param>
        /// <returns>Returns true if the user has permissions; false otherwise</returns>
        public bool CheckLEPermissions(int uploadType, int entityID, int employeeID, string userName)
        {
            bool hasPermission;

            PhxCompS.CTemplateManager templateManager = new PhxCompS.CTemplateManager();

            PhxLibS.CAgency agency = null;
            // The agency is found by passing the userName argument to
            // AgencyFactory.GetAgencyByName.
            agency = PxeServices.Application.AgencyFactory.GetAgencyByName(userName);

            // The permission rule lives entirely in CheckLetterEditorPermission; this method only
            // gathers its inputs and returns its answer.
            hasPermission = templateManager.CheckLetterEditorPermission(uploadType, entityID, employeeID, agency);

            return hasPermission;
        }
        #endregion

        #region Document Management

        /// <summary>method to update document printed columns</summary>
        /// <param name="docID">doc id</param>
        /// <param name="dt">datetime printed</param>
        public void UpdateDocPrintDate(int docID, DateTime dt)
        {
            CallContext context = null;
            SqlCommand mcom;
            SqlParameter param;

            context = new CallContext();
            // LastPrintedDt is taken from the database server's clock through GETDATE(). A docID
            // with no TFDocument row changes nothing and raises no error.
            mcom = new SqlCommand(@"UPDATE dbo.TFDocument SET LastPrintedDt = GETDATE() WHERE TFDocumentID = @TFDocID");

            param = mcom.Parameters.Add("@TFDocID", SqlDbType.Int);
            param.Value = docID;

            context.Agency.DatabaseProxy.ExecuteNonQuery(mcom);
        }

        #endregion
    }
}
