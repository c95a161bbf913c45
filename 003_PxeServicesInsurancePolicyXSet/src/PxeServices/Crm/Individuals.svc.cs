/*
 * Implements the individual-related WCF service operations as direct SQL Server calls. There are
 * two name searches, a contact-import query that folds several contact-method rows per profile
 * into one record, and the creation of a new individual profile. Each operation builds its own
 * CallContext and takes the caller's employee ID and the agency database proxy from it. The inline
 * queries filter rows through the user permission function, and an employee ID of 0 skips that
 * check. Readers resolve column ordinals once and then map each row into result objects. Creation
 * runs its commands in sequence, and each later command uses the profile ID returned by the first.
 */
using System;

namespace PxeServices.Crm
{
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IdentityModel.Tokens;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using System.ServiceModel.Web;
    using PxeServices.Crm;
    using PxeServices.PxeSystem;

    /// <summary>
    /// Setting AspNetCompatibilityRequirements to Allowed lets the service run whether or not the
    /// host enables ASP.NET compatibility mode; the ServiceBehavior namespace sets the XML
    /// namespace used in the service's metadata.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(Namespace = "http://crmservices.example")]
    public class Individuals : IIndividuals
    {
        /// <summary>
        /// Runs the sSearch_IndividualSimple procedure and maps every row it returns into the
        /// extended result type, which adds address, city, state and zip to the fields SimpleSearch
        /// fills. This method applies no row cap of its own.
        /// </summary>
        public IndividualSearchResultList2 SimpleSearchExt(Int32 entityID, string searchKey)
        {
            // The context is local to this call and supplies both the employee ID sent as
            // @EmployeeID and the database proxy that runs the command.
            CallContext context = new CallContext();
            SqlCommand cmd = new SqlCommand("EXEC sSearch_IndividualSimple @EntityID, @SearchKey, @EmployeeID");
            IndividualSearchResultList2 resultList = new IndividualSearchResultList2();
            IndividualSearchResult2 result;

            SqlParameter parm = cmd.Parameters.Add("@EntityID", SqlDbType.Int); parm.Value = entityID;
            // The parameter is sized by the key's own length, so a null searchKey throws
            // NullReferenceException before any SQL runs.
            parm = cmd.Parameters.Add("@SearchKey", SqlDbType.VarChar, searchKey.Length); parm.Value = searchKey;
            parm = cmd.Parameters.Add("@EmployeeID", SqlDbType.Int); parm.Value = context.EmployeeId;

            // The using block disposes the reader once every row is mapped, or as soon as mapping
            // throws.
            using (IDataReader reader = context.Agency.DatabaseProxy.ExecuteReader(cmd))
            {
                // Ordinals are looked up once, before the loop. If the procedure stops returning
                // any of these columns, GetOrdinal throws before a single row is read.
                int indivNameIdx = reader.GetOrdinal("IndividualName");
                int IDTypeIdx = reader.GetOrdinal("IDType");
                int profileIdIdx = reader.GetOrdinal("ProfileId");
                int sortNameIdx = reader.GetOrdinal("SortName");
                int profileCodeIdx = reader.GetOrdinal("IndividualCode");
                int activeIdx = reader.GetOrdinal("Active");
                // The RelationID column is what fills OwnerProfileId.
                int ownerProfileIdIdx = reader.GetOrdinal("RelationID");
                int addressIdx = reader.GetOrdinal("Address");
                int cityIdx = reader.GetOrdinal("City");
                int stateIdx = reader.GetOrdinal("State");
                int zipIdx = reader.GetOrdinal("Zip");

                while (reader.Read())
                {
                    result = new IndividualSearchResult2();
                    result.ProfileId = reader.GetDefaultableInt32(profileIdIdx);
                    result.ContactType = reader.GetDefaultableString(IDTypeIdx);
                    result.IndividualName = reader.GetDefaultableString(indivNameIdx);
                    result.SortName = reader.GetDefaultableString(sortNameIdx);
                    result.IndividualCode = reader.GetDefaultableString(profileCodeIdx);
                    result.IsActive = reader.GetDefaultableBoolean(activeIdx);
                    result.OwnerProfileId = reader.GetDefaultableInt32(ownerProfileIdIdx);
                    result.Address = reader.GetDefaultableString(addressIdx);
                    result.City = reader.GetDefaultableString(cityIdx);
                    result.State = reader.GetDefaultableString(stateIdx);
                    result.ZipCode = reader.GetDefaultableString(zipIdx);

                    resultList.Add(result);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Queries the vSEARCH_Individual view directly for the entity. It matches the key anywhere
        /// in the individual name or sort name, or in any contact-method value of type 101 or 102
        /// on the same profile.
        /// </summary>
        public IndividualSearchResultList SimpleSearch(Int32 entityID, string searchKey)
        {
            CallContext context = new CallContext();
            // The key is wrapped in % wildcards, so an empty key matches every row whose name is
            // not null. GROUP BY over every selected column collapses identical rows, and TOP 100
            // caps the result on the server.
            SqlCommand cmd = new SqlCommand("SELECT TOP 100 ProfileID, IDType, [Individual Sort Name] AS SortName, [Individual Name] AS IndividualName, [Individual ID] AS IndividualCode, Active, RelationID FROM dbo.vSEARCH_Individual C WHERE EntityID = @EntityID AND (dbo.fSYS_UserPermission(@EntityID, @EmployeeID, ProfileID, NULL) = 1 OR @EmployeeID = 0) AND ([Individual Name] LIKE '%' + @SearchKey + '%' OR [Individual Sort Name] LIKE '%' + @SearchKey + '%' OR EXISTS (SELECT 1 FROM RollodexMethod R WHERE RollodexMethodTypeID IN (101, 102) AND C.ProfileID = R.ProfileID AND Value LIKE '%' + @SearchKey + '%' )) GROUP BY ProfileID, IDType, [Individual Sort Name], [Individual Name], [Individual ID], Active, RelationID");
            IndividualSearchResultList resultList = new IndividualSearchResultList();
            IndividualSearchResult result;

            // count repeats the 100-row cap on the client side, so the loop stops after the 100th
            // row even if the SQL limit is raised or removed.
            int count = 0;            

            SqlParameter parm = cmd.Parameters.Add("@EntityID", SqlDbType.Int); parm.Value = entityID;
            parm = cmd.Parameters.Add("@SearchKey", SqlDbType.VarChar, searchKey.Length); parm.Value = searchKey;
            parm = cmd.Parameters.Add("@EmployeeID", SqlDbType.Int); parm.Value = context.EmployeeId;

            using (IDataReader reader = context.Agency.DatabaseProxy.ExecuteReader(cmd))
            {
                int indivNameIdx = reader.GetOrdinal("IndividualName");
                int IDTypeIdx = reader.GetOrdinal("IDType");
                int profileIdIdx = reader.GetOrdinal("ProfileId");
                int sortNameIdx = reader.GetOrdinal("SortName");
                int profileCodeIdx = reader.GetOrdinal("IndividualCode");
                int activeIdx = reader.GetOrdinal("Active");
                int ownerProfileIdIdx = reader.GetOrdinal("RelationID");

                while (reader.Read())
                {
                    result = new IndividualSearchResult();
                    result.ProfileId = reader.GetDefaultableInt32(profileIdIdx);
                    result.ContactType = reader.GetDefaultableString(IDTypeIdx);
                    result.IndividualName = reader.GetDefaultableString(indivNameIdx);
                    result.SortName = reader.GetDefaultableString(sortNameIdx);
                    result.IndividualCode = reader.GetDefaultableString(profileCodeIdx);
                    result.IsActive = reader.GetDefaultableBoolean(activeIdx);
                    result.OwnerProfileId = reader.GetDefaultableInt32(ownerProfileIdIdx);

                    resultList.Add(result);
                    count++;

                    // For example, if the query returned 250 rows, rows 1 to 100 would be added
                    // and the reader would be disposed with the rest unread.
                    if (count >= 100)
                        break;
                }
            }

            return resultList;
        }

        /// <summary>
        /// Function to search for individuals given certain criteria.
        /// </summary>
        /// <param name="entityID"></param>
        /// <param name="searchKey"></param>
        /// <returns></returns>
        public ContactImportList ImportContacts(Int32 entityID, string searchKey)
        {
            // Returns one ContactImport per profile. It streams rows that each hold a single
            // contact method and folds consecutive rows with the same ProfileID into one record.
            CallContext context = new CallContext();
            // Keeps only profiles of the entity with profile class 3 that the caller may see and
            // that match the key by full name, sort name or a 101/102 value. Each kept profile
            // must also have at least one non-empty 101/102 value, and contact methods 4, 151, 152
            // and 154 are dropped. ORDER BY ProfileID keeps each profile's rows adjacent, which
            // the grouping loop below depends on.
            SqlCommand cmd = new SqlCommand("SELECT P.ProfileID" +
            ",FullName = dbo.fSYS_FullName(P.FName,P.MName,P.LName)" +
            ",RollodexMethodTypeID" +
            ",Value" +
            ",Ext " +
            "FROM dbo.Profile P LEFT JOIN dbo.ProfileClassLookup PCL ON P.ProfileID = PCL.ProfileID " +
            "LEFT JOIN dbo.RollodexMethod R On P.ProfileID = R.ProfileID " +
            "CROSS APPLY (SELECT dbo.fSYS_UserPermission(@EntityID, @EmployeeID, P.ProfileID, NULL) as Access) as UP " +
            "WHERE R.RollodexMethodTypeID NOT IN (4,151,152,154) AND (UP.Access = 1 OR @EmployeeID = 0) AND P.EntityID = @EntityID " +
            "AND PCL.ProfileClassID IN (3) AND" +
            "(dbo.fSYS_FullName(P.FName,P.MName,P.LName) LIKE '%' + @SearchKey + '%' " +
            "OR P.SortName LIKE '%' + @SearchKey + '%' " +
            "OR EXISTS (SELECT 1 FROM RollodexMethod R WHERE RollodexMethodTypeID IN (101, 102) AND P.ProfileID = R.ProfileID AND Value LIKE '%' + @SearchKey + '%' )) " + 
            "And P.ProfileID In(SELECT P.ProfileID FROM dbo.Profile P LEFT JOIN dbo.RollodexMethod R On P.ProfileID = R.ProfileID WHERE R.RollodexMethodTypeID In (101,102) AND NOT LEN(R.Value) = 0) " + 
            "ORDER BY P.ProfileID ");
            ContactImportList resultList = new ContactImportList();
            ContactImport result;

            // newVal records whether the record being built has received a value from a handled
            // row. It gates only the final Add after the loop.
            bool newVal = false;

            //Sets Parameters of cmd
            SqlParameter parm = cmd.Parameters.Add("@EntityID", SqlDbType.Int); parm.Value = entityID;
            parm = cmd.Parameters.Add("@SearchKey", SqlDbType.VarChar, searchKey.Length); parm.Value = searchKey;
            parm = cmd.Parameters.Add("@EmployeeID", SqlDbType.Int); parm.Value = context.EmployeeId;

            //Process SISnet results and render them pretty for the client
            using (IDataReader reader = context.Agency.DatabaseProxy.ExecuteReader(cmd))
            {
                int profileIdIdx = reader.GetOrdinal("ProfileID");
                int fullNameIdx = reader.GetOrdinal("FullName");
                int rollodexTypeIdx = reader.GetOrdinal("RollodexMethodTypeID");
                int rollodexValueIdx = reader.GetOrdinal("Value");
                int rollodexExtIdx = reader.GetOrdinal("Ext");

                // storeID holds the ProfileID of the previous row; -1 means no row has been read
                // yet, so the first row never triggers a flush.
                int storeID = -1;
                
                // emailCount counts the type-102 values already placed for the current profile and
                // chooses Email2 first, then Email3.
                Int32 emailCount = 0;

                //create new ContactImport that will be added to the list after processing the results
                result = new ContactImport();
                // These fields start as empty strings so a profile lacking one of them still
                // carries a value. Email1, ProfileId and FullName are not initialised here and are
                // only set by a handled row.
                result.Email2 = string.Empty;
                result.Email3 = string.Empty;
                result.BuisnessPhone = string.Empty;
                result.Fax = string.Empty;
                result.MobilePhone = string.Empty;
                result.PrimaryPhone = string.Empty;


                //Go through the list of results
                while (reader.Read())
                {
                    //Some profile ids will span over multiple lines in the results. If the current profile id is a new id and its not the first,
                    //then add the previous one to the list and create a new one in the place of that one. 
                    if (storeID != reader.GetDefaultableInt32(profileIdIdx) && storeID != -1)
                    {
                        // The flush adds the finished record without checking newVal. It then
                        // starts a new record with the same empty-string defaults and resets the
                        // per-profile counters.
                        resultList.Add(result);
                        result = new ContactImport();
                        result.Email2 = string.Empty;
                        result.Email3 = string.Empty;
                        result.BuisnessPhone = string.Empty;
                        result.Fax = string.Empty;
                        result.MobilePhone = string.Empty;
                        result.PrimaryPhone = string.Empty;
                        emailCount = 0;
                        newVal = false;
                    }

                    //Based on the rollodexmethod given, place the value in the correct target
                    switch (reader.GetByte(rollodexTypeIdx))
                    {
                        // Every handled case also copies ProfileId and FullName, so any handled
                        // row of a profile fills them. A row whose type has no case leaves the
                        // record unchanged.
                        case 1:
                            result.ProfileId = reader.GetDefaultableInt32(profileIdIdx);
                            result.FullName = reader.GetDefaultableString(fullNameIdx);
                            // A present, nonzero extension is appended with an " x" separator.
                            // For example, Value "5551234" with Ext 12 becomes "5551234 x12".
                            result.PrimaryPhone = Clients.AppendImportExt(reader.GetDefaultableString(rollodexValueIdx), reader.GetDefaultableInt32(rollodexExtIdx));
                            newVal = true;
                            break;
                        case 2:
                            result.ProfileId = reader.GetDefaultableInt32(profileIdIdx);
                            result.FullName = reader.GetDefaultableString(fullNameIdx);
                            result.BuisnessPhone = Clients.AppendImportExt(reader.GetDefaultableString(rollodexValueIdx), reader.GetDefaultableInt32(rollodexExtIdx));
                            newVal = true;
                            break;
                        case 3:
                            result.ProfileId = reader.GetDefaultableInt32(profileIdIdx);
                            result.FullName = reader.GetDefaultableString(fullNameIdx);
                            result.Fax = Clients.AppendImportExt(reader.GetDefaultableString(rollodexValueIdx), reader.GetDefaultableInt32(rollodexExtIdx));
                            newVal = true;
                            break;
                        // A second type-101 row for the same profile overwrites Email1, so only
                        // the last one is kept.
                        case 101:
                            result.ProfileId = reader.GetDefaultableInt32(profileIdIdx);
                            result.FullName = reader.GetDefaultableString(fullNameIdx);
                            result.Email1 = reader.GetDefaultableString(rollodexValueIdx);
                            newVal = true;
                            break;
                        case 102:
                            result.ProfileId = reader.GetDefaultableInt32(profileIdIdx);
                            result.FullName = reader.GetDefaultableString(fullNameIdx);
                            // For example, a profile with three type-102 rows gets the first in
                            // Email2 and the second in Email3. The third is dropped because
                            // emailCount is then 2 and neither branch matches.
                            if (emailCount == 0)
                            {
                                result.Email2 = reader.GetDefaultableString(rollodexValueIdx);
                                emailCount++;
                            }
                            else if (emailCount == 1)
                            {
                                result.Email3 = reader.GetDefaultableString(rollodexValueIdx);
                                emailCount++;
                            }
                            newVal = true;
                            break;
                        case 153:
                            result.ProfileId = reader.GetDefaultableInt32(profileIdIdx);
                            result.FullName = reader.GetDefaultableString(fullNameIdx);
                            // Mobile numbers are copied as stored, without the extension handling
                            // used for types 1 to 3.
                            result.MobilePhone = reader.GetDefaultableString(rollodexValueIdx);
                            newVal = true;
                            break;
                    }

                    // Setting storeID after the switch lets the next row compare against this
                    // row's profile. For example, rows (7, type 1), (7, type 102) and (9, type
                    // 101) fill PrimaryPhone and Email2 for profile 7. The row for 9 then adds
                    // that record and starts a new one that receives Email1.
                    storeID = reader.GetDefaultableInt32(profileIdIdx);
                }
            }
            // The last profile never sees its ID change inside the loop, so it is added here. When
            // the reader returned no rows, newVal is still false and the list stays empty.
            if (newVal)
            {
                resultList.Add(result);
            }

            return resultList;
        }

        /// <summary>
        /// Creates the profile, then its individual record, then optionally an email contact
        /// method, and finally, if asked, a link to a parent client or contact. Each step is a
        /// separate command run through the context's database proxy.
        /// </summary>
        public bool CreateNewIndividual(PxeServices.PxeSystem.Profile newIndividualProfile, string relationship, int parentProfileID, bool linkToProfile)
        {
            // returnVal is never changed, so the method returns true whenever it completes, and
            // any failure reaches the caller as an exception.
            bool returnVal = true;

            CallContext context = new CallContext();
            string q = "";
            // A DOB whose string form equals this text selects the statement that passes NULL in
            // the date-of-birth position. Any other DOB selects the statement that passes @DOB.
            if (newIndividualProfile.DOB.ToString() == "1/1/1753 12:00:00 AM")
                q = "EXECUTE sCLN_ProfProfileInsert @EntityID, @ProfileStatusID, @ActiveInd, @Gender, @MaritalStatus, @Code, " +
                    "@Prefix, @FName, @MName, @LName, @Salutation, @CompanyName, @SortName, @Title, NULL, @TaxID, @SSN, @LicenseNo, NULL, NULL, NULL, NULL, NULL, @ProfileIDOUT OUTPUT, @EmployeeID";
            else
                q = "EXECUTE sCLN_ProfProfileInsert @EntityID, @ProfileStatusID, @ActiveInd, @Gender, @MaritalStatus, @Code, @Prefix, @FName, @MName, @LName, " +
                    "@Salutation, @CompanyName, @SortName, @Title, @DOB, @TaxID, @SSN, @LicenseNo, NULL, NULL, NULL, NULL, NULL, @ProfileIDOUT OUTPUT, @EmployeeID";
            // Both statement texts end with @ProfileIDOUT OUTPUT, so the new profile's ID can be
            // read back after execution.
            SqlCommand cmd = new SqlCommand(q);

            SqlParameter parm = cmd.Parameters.Add("@EntityID", SqlDbType.Int); parm.Value = newIndividualProfile.EntityID;
            parm = cmd.Parameters.Add("@ProfileStatusID", SqlDbType.Int); parm.Value = newIndividualProfile.ProfileStatusID;
            parm = cmd.Parameters.Add("@ActiveInd", SqlDbType.Bit); parm.Value = newIndividualProfile.ActiveInd;
            parm = cmd.Parameters.Add("@Gender", SqlDbType.VarChar); parm.Value = newIndividualProfile.Gender;
            parm = cmd.Parameters.Add("@MaritalStatus", SqlDbType.VarChar); parm.Value = newIndividualProfile.MaritalStatus;
            // String fields size their parameters by their own length, so each of these must be
            // non-null or the call throws before reaching the database.
            parm = cmd.Parameters.Add("@Code", SqlDbType.VarChar, newIndividualProfile.Code.Length); parm.Value = newIndividualProfile.Code;
            parm = cmd.Parameters.Add("@Prefix", SqlDbType.VarChar, newIndividualProfile.Prefix.Length); parm.Value = newIndividualProfile.Prefix;
            parm = cmd.Parameters.Add("@FName", SqlDbType.VarChar, newIndividualProfile.FName.Length); parm.Value = newIndividualProfile.FName;
            parm = cmd.Parameters.Add("@MName", SqlDbType.VarChar, newIndividualProfile.MName.Length); parm.Value = newIndividualProfile.MName;
            parm = cmd.Parameters.Add("@LName", SqlDbType.VarChar, newIndividualProfile.LName.Length); parm.Value = newIndividualProfile.LName;
            parm = cmd.Parameters.Add("@Salutation", SqlDbType.VarChar, newIndividualProfile.Salutation.Length); parm.Value = newIndividualProfile.Salutation;
            parm = cmd.Parameters.Add("@CompanyName", SqlDbType.VarChar, newIndividualProfile.CompanyName.Length); parm.Value = newIndividualProfile.CompanyName;
            parm = cmd.Parameters.Add("@SortName", SqlDbType.VarChar, newIndividualProfile.SortName.Length); parm.Value = newIndividualProfile.SortName;
            parm = cmd.Parameters.Add("@Title", SqlDbType.VarChar, newIndividualProfile.Title.Length); parm.Value = newIndividualProfile.Title;
            // @DOB is added only in the case that chose the statement naming it, so this check and
            // the one above must stay identical.
            if (newIndividualProfile.DOB.ToString() != "1/1/1753 12:00:00 AM")
            {
                parm = cmd.Parameters.Add("@DOB", SqlDbType.DateTime); parm.Value = newIndividualProfile.DOB;
            }
            parm = cmd.Parameters.Add("@TaxID", SqlDbType.VarChar, newIndividualProfile.TaxID.Length); parm.Value = newIndividualProfile.TaxID;
            parm = cmd.Parameters.Add("@SSN", SqlDbType.VarChar, newIndividualProfile.SSN.Length); parm.Value = newIndividualProfile.SSN;
            parm = cmd.Parameters.Add("@LicenseNo", SqlDbType.VarChar, newIndividualProfile.LicenseNo.Length); parm.Value = newIndividualProfile.LicenseNo;
            parm = cmd.Parameters.Add("@EmployeeID", SqlDbType.Int); parm.Value = context.EmployeeId;
            // The output parameter carries the new profile's ID back after ExecuteNonQuery, and
            // every later command uses that ID.
            SqlParameter profileIDNewProfOut;
            profileIDNewProfOut = new SqlParameter();
            profileIDNewProfOut.ParameterName = "@ProfileIDOUT";
            profileIDNewProfOut.Direction = ParameterDirection.Output;
            profileIDNewProfOut.DbType = DbType.Int32;
            cmd.Parameters.Add(profileIDNewProfOut);

            context.Agency.DatabaseProxy.ExecuteNonQuery(cmd);

            Int32 profileID = Convert.ToInt32(cmd.Parameters["@ProfileIDOUT"].Value);

            // The individual row is inserted under the new ID with the caller's ProfileTypeID.
            SqlCommand createIndiProfCmd = new SqlCommand("EXECUTE sCLN_ProfIndividualInsert @ProfileID, @ProfileTypeID, NULL, NULL, @EmployeeID");

            parm = createIndiProfCmd.Parameters.Add("@ProfileID", SqlDbType.Int); parm.Value = profileID;
            parm = createIndiProfCmd.Parameters.Add("@ProfileTypeID", SqlDbType.Int); parm.Value = newIndividualProfile.ProfileTypeID;
            parm = createIndiProfCmd.Parameters.Add("@EmployeeID", SqlDbType.Int); parm.Value = context.EmployeeId;

            context.Agency.DatabaseProxy.ExecuteNonQuery(createIndiProfCmd);

            // An email contact method is stored only when Email is non-empty; Email must not be
            // null here.
            if (newIndividualProfile.Email.Length > 0)
            {
                // The value 1 is used if the lookup returns no row. TOP 1 means the loop reads at
                // most one value, and GetByte requires the column to come back as a single byte.
                int rollodexMethodTypeID = 1;
                SqlCommand cmd4 = new SqlCommand("SELECT TOP 1 RollodexMethodTypeID FROM dbo.RollodexMethodType WHERE Description = 'Email'");
                using (IDataReader reader4 = context.Agency.DatabaseProxy.ExecuteReader(cmd4))
                {
                    int idx4 = reader4.GetOrdinal("RollodexMethodTypeID");
                    while (reader4.Read())
                    {
                        rollodexMethodTypeID = reader4.GetByte(idx4);
                    }
                }
                SqlCommand cmd2 = new SqlCommand("EXECUTE sCLN_ProfRollodexInsert @ProfileID, @RollodexMethodTypeID, @Value, NULL, @Description, @EmployeeID, @AllowAutoAdd, @DistMethodInd");
                parm = cmd2.Parameters.Add("@ProfileID", SqlDbType.Int); parm.Value = profileID;
                parm = cmd2.Parameters.Add("@RollodexMethodTypeID", SqlDbType.Int); parm.Value = rollodexMethodTypeID;
                parm = cmd2.Parameters.Add("@Value", SqlDbType.VarChar); parm.Value = newIndividualProfile.Email;
                parm = cmd2.Parameters.Add("@Description", SqlDbType.VarChar); parm.Value = newIndividualProfile.EmailDescription;
                parm = cmd2.Parameters.Add("@EmployeeID", SqlDbType.Int); parm.Value = context.EmployeeId;
                parm = cmd2.Parameters.Add("@AllowAutoAdd", SqlDbType.Bit); parm.Value = newIndividualProfile.AllowAutoAdd;
                // The email is always added with the distribution flag off, while AllowAutoAdd
                // comes from the profile.
                parm = cmd2.Parameters.Add("@DistMethodInd", SqlDbType.Bit); parm.Value = false;

                context.Agency.DatabaseProxy.ExecuteNonQuery(cmd2);
            }

            // parentProfileID and relationship are used only when linkToProfile is true; otherwise
            // they are ignored.
            if (linkToProfile)
            {
                string parentType = "";
                // The CASE tests Client first, so a parent present in both tables is treated as a
                // client. If no row comes back, parentType stays empty and neither branch below
                // runs.
                SqlCommand cmd1 = new SqlCommand("SELECT PR.ProfileID, CASE WHEN cl.ProfileID is not null then 'Client' WHEN co.ProfileID is not null then 'Contact' END AS ParentType FROM dbo.Profile PR LEFT JOIN dbo.Client cl on cl.ProfileID = pr.ProfileID LEFT JOIN dbo.Contact co on co.ProfileID = pr.ProfileID where pr.ProfileID = @ParentProfileID");
                parm = cmd1.Parameters.Add("@ParentProfileID", SqlDbType.Int); parm.Value = parentProfileID;
                using (IDataReader reader1 = context.Agency.DatabaseProxy.ExecuteReader(cmd1))
                {
                    int idx1 = reader1.GetOrdinal("ParentType");
                    while (reader1.Read())
                    {
                        parentType = reader1.GetDefaultableString(idx1);
                    }
                }

                if (parentType == "Client")
                {
                    // Starts from the caller's type and replaces it with the ID of any type
                    // described exactly as 'Client Individual'. The last match in the list wins,
                    // and with no match the caller's type is kept.
                    Int32 chosenProfileType = newIndividualProfile.ProfileTypeID;
                    // A separate Agency instance supplies the type list rather than the context's
                    // agency.
                    Agency ag = new Agency();
                    ProfileTypeList ptList = ag.GetProfileTypeList();
                    foreach (ProfileType pt in ptList)
                    {
                        if (pt.Description == "Client Individual")
                            chosenProfileType = pt.ID;
                    }

                    SqlCommand cmd2 = new SqlCommand("EXECUTE sCLN_ProfClientIndividualInsert @ProfileID, @ProfileTypeID, @Client_ProfileID, @Relation, @EmployeeID");
                    parm = cmd2.Parameters.Add("@ProfileID", SqlDbType.Int); parm.Value = profileID;
                    parm = cmd2.Parameters.Add("@ProfileTypeID", SqlDbType.Int); parm.Value = chosenProfileType;
                    parm = cmd2.Parameters.Add("@Client_ProfileID", SqlDbType.Int); parm.Value = parentProfileID;
                    // relationship's length sizes this parameter, so it must be non-null when
                    // linking.
                    parm = cmd2.Parameters.Add("@Relation", SqlDbType.VarChar, relationship.Length); parm.Value = relationship;
                    parm = cmd2.Parameters.Add("@EmployeeID", SqlDbType.Int); parm.Value = context.EmployeeId;

                    context.Agency.DatabaseProxy.ExecuteNonQuery(cmd2);
                }
                else if (parentType == "Contact")
                {
                    // Uses the same type choice as the client branch, matching 'Contact
                    // Individual' instead.
                    Int32 chosenProfileType = newIndividualProfile.ProfileTypeID;
                    Agency ag = new Agency();
                    ProfileTypeList ptList = ag.GetProfileTypeList();
                    foreach (ProfileType pt in ptList)
                    {
                        if (pt.Description == "Contact Individual")
                            chosenProfileType = pt.ID;
                    }

                    SqlCommand cmd2 = new SqlCommand("EXECUTE sCLN_ProfContactIndividualInsert @ProfileID, @ProfileTypeID, @Contact_ProfileID, @Relation, @EmployeeID");
                    parm = cmd2.Parameters.Add("@ProfileID", SqlDbType.Int); parm.Value = profileID;
                    parm = cmd2.Parameters.Add("@ProfileTypeID", SqlDbType.Int); parm.Value = chosenProfileType;
                    parm = cmd2.Parameters.Add("@Contact_ProfileID", SqlDbType.Int); parm.Value = parentProfileID;
                    parm = cmd2.Parameters.Add("@Relation", SqlDbType.VarChar, relationship.Length); parm.Value = relationship;
                    parm = cmd2.Parameters.Add("@EmployeeID", SqlDbType.Int); parm.Value = context.EmployeeId;

                    context.Agency.DatabaseProxy.ExecuteNonQuery(cmd2);
                }
            }


            return returnVal;
        }

    }
}
