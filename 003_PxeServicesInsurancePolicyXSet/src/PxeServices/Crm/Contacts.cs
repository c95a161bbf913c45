/*
 * A contact service that searches, imports and creates contact profiles in an agency database.
 * Each method builds its own CallContext, which supplies the calling employee's id and the
 * agency's database proxy; no state is shared between calls. The two simple searches run the same
 * stored procedure with the same parameters: one maps address columns, and the other stops at 100
 * rows. ImportContacts runs inline SQL that returns one row per contact method. Rows come back
 * ordered by profile, and the method folds each run of rows for one profile into a single
 * ContactImport. CreateNewContact inserts a profile, then links it as a contact, then optionally
 * adds an email record; the later steps use the id returned by the first.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;

using PxeServices;
using PxeServices.PxeSystem;

namespace PxeServices.Crm
{
    /// <summary>
    /// Service implementation of IContacts; AspNetCompatibility set to Allowed lets it be hosted
    /// with or without ASP.NET compatibility mode.
    /// </summary>
    [ServiceBehavior(Namespace = "http://TorveRio.com")]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    public class Contacts : IContacts
    {

        #region Private Fields

        private const int UNKNOWN_PROFILE_TYPE = 1;

        #endregion

        /// <summary>
        /// Returns every row of the simple contact search, including address, city, state and zip,
        /// with no row limit.
        /// </summary>
        public ContactSearchResultList2 SimpleSearchExt(int entityID, string searchKey)
        {
            //All user info should come from CallContext     

            CallContext ctx = new CallContext();
            // The parameters are added in the same order as the positional arguments in the EXEC
            // text.
            SqlCommand sc = new SqlCommand("EXEC sSearch_ContactSimple @EntityID, @SearchKey, @EmployeeID");
            SqlParameter param = sc.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
            param.Value = entityID;
            // The VarChar size is taken from searchKey.Length, so a null searchKey throws before
            // the query runs.
            param = sc.Parameters.Add("@SearchKey", System.Data.SqlDbType.VarChar, searchKey.Length);
            param.Value = searchKey;
            param = sc.Parameters.Add("@EmployeeID", System.Data.SqlDbType.Int);
            // The employee id comes from the call's context rather than from the caller's
            // arguments.
            param.Value = ctx.EmployeeId;

            ContactSearchResultList2 returnList = new ContactSearchResultList2();

            // The using block disposes the reader even if mapping a row throws.
            using (System.Data.IDataReader reader = ctx.Agency.DatabaseProxy.ExecuteReader(sc))
            {
                // Ordinals are resolved once before the loop, and GetOrdinal throws if a column is
                // missing, so a renamed result column fails the whole call. Note that IDType feeds
                // ContactType and RelationID feeds OwnerProfileId.
                int contactNameOrdinal = reader.GetOrdinal("ContactName");
                int contactTypeOrdinal = reader.GetOrdinal("IDType");
                int profileIdOrdinal = reader.GetOrdinal("ProfileId");
                int sortNameOrdinal = reader.GetOrdinal("SortName");
                int contactCategoryOrdinal = reader.GetOrdinal("ContactCategory");
                int contactIDOrdinal = reader.GetOrdinal("ContactID");
                int activeOrdinal = reader.GetOrdinal("Active");
                int ownerProfileIdOrdinal = reader.GetOrdinal("RelationID");
                int addressOrdinal = reader.GetOrdinal("Address");
                int cityOrdinal = reader.GetOrdinal("City");
                int stateOrdinal = reader.GetOrdinal("State");
                int zipOrdinal = reader.GetOrdinal("Zip");

                while (reader.Read())
                {
                    ContactSearchResult2 contactResult = new ContactSearchResult2();
                    contactResult.ProfileId = reader.GetDefaultableInt32(profileIdOrdinal);
                    contactResult.ContactType = reader.GetDefaultableString(contactTypeOrdinal);
                    contactResult.ContactName = reader.GetDefaultableString(contactNameOrdinal);
                    contactResult.SortName = reader.GetDefaultableString(sortNameOrdinal);
                    contactResult.ContactCategory = reader.GetDefaultableString(contactCategoryOrdinal);
                    contactResult.ContactId = reader.GetDefaultableString(contactIDOrdinal);
                    contactResult.IsActive = reader.GetDefaultableBoolean(activeOrdinal);
                    contactResult.OwnerProfileId = reader.GetDefaultableInt32(ownerProfileIdOrdinal);

                    contactResult.Address = reader.GetDefaultableString(addressOrdinal);
                    contactResult.City = reader.GetDefaultableString(cityOrdinal);
                    contactResult.State = reader.GetDefaultableString(stateOrdinal);
                    contactResult.ZipCode = reader.GetDefaultableString(zipOrdinal);

                    returnList.Add(contactResult);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Runs the same search as SimpleSearchExt, maps only the non-address columns, and returns
        /// at most 100 results.
        /// </summary>
        public ContactSearchResultList SimpleSearch(int entityID, string searchKey)
        {
            //All user info should come from CallContext            

            CallContext ctx = new CallContext();
            SqlCommand sc = new SqlCommand("EXEC sSearch_ContactSimple @EntityID, @SearchKey, @EmployeeID");
            // Counts the rows added so far, for the 100-row cap below.
            int count = 0;
            SqlParameter param = sc.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
            param.Value = entityID;
            param = sc.Parameters.Add("@SearchKey", System.Data.SqlDbType.VarChar, searchKey.Length);
            param.Value = searchKey;
            param = sc.Parameters.Add("@EmployeeID", System.Data.SqlDbType.Int);
            param.Value = ctx.EmployeeId;

            ContactSearchResultList returnList = new ContactSearchResultList();

            using (System.Data.IDataReader reader = ctx.Agency.DatabaseProxy.ExecuteReader(sc))
            {
                int contactNameOrdinal = reader.GetOrdinal("ContactName");
                int contactTypeOrdinal = reader.GetOrdinal("IDType");
                int profileIdOrdinal = reader.GetOrdinal("ProfileId");
                int sortNameOrdinal = reader.GetOrdinal("SortName");
                int contactCategoryOrdinal = reader.GetOrdinal("ContactCategory");
                int contactIDOrdinal = reader.GetOrdinal("ContactID");
                int activeOrdinal = reader.GetOrdinal("Active");
                int ownerProfileIdOrdinal = reader.GetOrdinal("RelationID");

                while (reader.Read())
                {
                    ContactSearchResult contactResult = new ContactSearchResult();
                    contactResult.ProfileId = reader.GetDefaultableInt32(profileIdOrdinal);
                    contactResult.ContactType = reader.GetDefaultableString(contactTypeOrdinal);
                    contactResult.ContactName = reader.GetDefaultableString(contactNameOrdinal);
                    contactResult.SortName = reader.GetDefaultableString(sortNameOrdinal);
                    contactResult.ContactCategory = reader.GetDefaultableString(contactCategoryOrdinal);
                    contactResult.ContactId = reader.GetDefaultableString(contactIDOrdinal);
                    contactResult.IsActive = reader.GetDefaultableBoolean(activeOrdinal);
                    contactResult.OwnerProfileId = reader.GetDefaultableInt32(ownerProfileIdOrdinal);

                    returnList.Add(contactResult);
                    count++;
                    // The check follows the Add, so the 100th row is kept. For example, if the
                    // procedure returns 250 rows, 100 are mapped and the rest are left unread when
                    // the reader is disposed.
                    if (count >= 100)
                        break;
                }
            }
            return returnList;
        }

        /// <summary>
        /// Builds one ContactImport per matching profile. A profile matches if it is in the entity,
        /// has class 2, has a name, sort name or type 101/102 value containing the key, and owns at
        /// least one non-empty 101/102 value.
        /// </summary>
        public ContactImportList ImportContacts(int entityID, string searchKey)
        {
            //RollodexMethodTypeID 1 - Phone
            //RollodexMethodTypeID 101 - Email
            CallContext ctx = new CallContext();

            // ORDER BY P.ProfileID is what the loop below depends on: it groups rows by
            // consecutive ProfileID. Without it, one profile could be emitted as several entries.
            // LIKE wildcards typed into the key (% and _) still act as wildcards. Method types 4,
            // 151, 152 and 154 are excluded from the rows.
            SqlCommand sc = new SqlCommand("SELECT P.ProfileID,FullName = dbo.fSYS_FullName(P.FName,P.MName,P.LName),RollodexMethodTypeID,Value,Ext FROM dbo.Profile P LEFT JOIN dbo.ProfileClassLookup PCL ON P.ProfileID = PCL.ProfileID LEFT JOIN dbo.RollodexMethod R On P.ProfileID = R.ProfileID WHERE R.RollodexMethodTypeID NOT IN (4,151,152,154) AND P.EntityID = @EntityID AND PCL.ProfileClassID IN (2) AND(dbo.fSYS_FullName(P.FName,P.MName,P.LName) LIKE '%' + @SearchKey + '%' OR P.SortName LIKE '%' + @SearchKey + '%' OR EXISTS (SELECT 1 FROM RollodexMethod R WHERE RollodexMethodTypeID IN (101, 102) AND P.ProfileID = R.ProfileID AND Value LIKE '%' + @SearchKey + '%' )) And P.ProfileID In(SELECT P.ProfileID FROM dbo.Profile P LEFT JOIN dbo.RollodexMethod R On P.ProfileID = R.ProfileID WHERE R.RollodexMethodTypeID In (101,102) AND NOT LEN(R.Value) = 0) ORDER BY P.ProfileID ");
            SqlParameter param = sc.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);

            param.Value = entityID;

            param = sc.Parameters.Add("@SearchKey", System.Data.SqlDbType.VarChar, searchKey.Length);
            param.Value = searchKey;
            param = sc.Parameters.Add("@EmployeeID", System.Data.SqlDbType.Int);

            param.Value = ctx.EmployeeId;


            ContactImportList cList = new ContactImportList();

            // Set once a row of a recognised method type has filled the current accumulator. It is
            // reset per profile and only decides the final add after the loop.
            bool validContact = false;
            ContactImport contactImport;

            using (System.Data.IDataReader reader = ctx.Agency.DatabaseProxy.ExecuteReader(sc))
            {
                int IDOrdinal = reader.GetOrdinal("ProfileID");
                int fullNameOrdinal = reader.GetOrdinal("FullName");
                int rollodexMethodTypeIDOrdinal = reader.GetOrdinal("RollodexMethodTypeID");
                int ValueOrdinal = reader.GetOrdinal("Value");
                int ExtOrdinal = reader.GetOrdinal("Ext");


                // -1 means no row has been read yet, so the first row does not flush the empty
                // accumulator. This relies on real ProfileIDs never being -1.
                int lastProfileID = -1;
                int emailCount = 0;
                // The phone, fax and second and third email fields start as empty strings so that
                // unfilled ones are not null. Email1, ProfileId and FullName are not preset.
                contactImport = new ContactImport();
                contactImport.Email2 = String.Empty;
                contactImport.Email3 = String.Empty;
                contactImport.BuisnessPhone = string.Empty;
                contactImport.Fax = string.Empty;
                contactImport.MobilePhone = string.Empty;
                contactImport.PrimaryPhone = string.Empty;

                while (reader.Read())
                {
                    // A change of ProfileID closes the previous profile. Trace for rows (10,type
                    // 1), (10,type 101), (12,type 102): profile 10 is filled by two rows and added
                    // when the row for 12 arrives. Profile 12 is then added after the loop.
                    if (lastProfileID != reader.GetDefaultableInt32(IDOrdinal) && lastProfileID != -1)
                    {
                        // This flush does not consult validContact.
                        cList.Add(contactImport);
                        contactImport = new ContactImport();
                        contactImport.Email2 = String.Empty;
                        contactImport.Email3 = String.Empty;
                        contactImport.BuisnessPhone = string.Empty;
                        contactImport.Fax = string.Empty;
                        contactImport.MobilePhone = string.Empty;
                        contactImport.PrimaryPhone = string.Empty;
                        validContact = false;
                        emailCount = 0;
                    }

                    // GetByte requires the column to be a tinyint. A row whose type matches no
                    // case changes nothing but still updates lastProfileID.
                    switch (reader.GetByte(rollodexMethodTypeIDOrdinal))
                    {
                        // Every case also sets ProfileId and FullName, so the accumulator takes
                        // its identity from whichever recognised row of the profile comes first.
                        case (1):
                            {
                                contactImport.ProfileId = reader.GetDefaultableInt32(IDOrdinal);
                                contactImport.FullName = reader.GetDefaultableString(fullNameOrdinal);
                                // A present, nonzero extension is appended after the number with
                                // an " x" separator.
                                contactImport.PrimaryPhone = Clients.AppendImportExt(reader.GetDefaultableString(ValueOrdinal), reader.GetDefaultableInt32(ExtOrdinal));
                                validContact = true;
                                break;
                            }
                        case (2):
                            {
                                contactImport.ProfileId = reader.GetDefaultableInt32(IDOrdinal);
                                contactImport.FullName = reader.GetDefaultableString(fullNameOrdinal);
                                contactImport.BuisnessPhone = Clients.AppendImportExt(reader.GetDefaultableString(ValueOrdinal), reader.GetDefaultableInt32(ExtOrdinal));
                                validContact = true;
                                break;
                            }
                        case (3):
                            {
                                contactImport.ProfileId = reader.GetDefaultableInt32(IDOrdinal);
                                contactImport.FullName = reader.GetDefaultableString(fullNameOrdinal);
                                contactImport.Fax = Clients.AppendImportExt(reader.GetDefaultableString(ValueOrdinal), reader.GetDefaultableInt32(ExtOrdinal));
                                validContact = true;
                                break;
                            }
                        case (101):
                            {
                                contactImport.ProfileId = reader.GetDefaultableInt32(IDOrdinal);
                                contactImport.FullName = reader.GetDefaultableString(fullNameOrdinal);
                                // A type 101 row goes to Email1; a second such row in the same
                                // profile replaces it.
                                contactImport.Email1 = reader.GetDefaultableString(ValueOrdinal);
                                validContact = true;
                                break;
                            }
                        // Type 102 rows fill Email2, then Email3. A third or later one for the
                        // same profile is dropped, because emailCount only advances through 0 and
                        // 1 and is reset per profile.
                        case (102):
                            {
                                contactImport.ProfileId = reader.GetDefaultableInt32(IDOrdinal);
                                contactImport.FullName = reader.GetDefaultableString(fullNameOrdinal);
                                if (emailCount == 0)
                                {
                                    contactImport.Email2 = reader.GetDefaultableString(ValueOrdinal);
                                    emailCount++;
                                }
                                else if (emailCount == 1)
                                {
                                    contactImport.Email3 = reader.GetDefaultableString(ValueOrdinal);
                                    emailCount++;
                                }
                                validContact = true;
                                break;
                            }
                        case (153):
                            {
                                contactImport.ProfileId = reader.GetDefaultableInt32(IDOrdinal);
                                contactImport.FullName = reader.GetDefaultableString(fullNameOrdinal);
                                // Mobile numbers are stored as read, without an extension
                                // appended.
                                contactImport.MobilePhone = reader.GetDefaultableString(ValueOrdinal);
                                validContact = true;
                                break;
                            }
                    }

                    // Updated after the switch, so the next row compares against this row's
                    // profile.
                    lastProfileID = reader.GetDefaultableInt32(IDOrdinal);
                }
            }

                // The loop never flushes the last profile, so it is added here, but only if a
                // recognised row was seen. With no rows at all, validContact stays false and the
                // list is empty.
                if (validContact == true)
                {
                    cList.Add(contactImport);
                }

            return cList;
            }

        /// <summary>
        /// Returns true whenever it runs to the end, since returnBool is not changed after it is
        /// set. The steps must run in order: the profile insert produces the id that the contact
        /// and email inserts need.
        /// </summary>
        public bool CreateNewContact(Profile newContactProfile)
        {
            bool returnBool = true;
            string profileSQL = "";

            // The two command texts differ only in the DOB argument. A DOB whose ToString text
            // equals the default string sends NULL; any other DOB binds @DOB.
            if (newContactProfile.DOB.ToString() == "1/1/1753 12:00:00 AM") //use this string as that is the default value for DOB
                profileSQL = "EXECUTE sCLN_ProfProfileInsert @EntityID, @ProfileStatusID, @ActiveInd, NULL, NULL, @Code, NULL, @Name, NULL, NULL, @Salutation, @CompanyName, @SortName, @Title, NULL, @TaxID, @SSN, NULL, NULL, NULL, NULL, NULL, NULL, @ProfileIDOUT OUTPUT, @EmployeeID";
            else
                profileSQL = "EXECUTE sCLN_ProfProfileInsert @EntityID, @ProfileStatusID, @ActiveInd, NULL, NULL, @Code, NULL, @Name, NULL, NULL, @Salutation, @CompanyName, @SortName, @Title, @DOB, @TaxID, @SSN, NULL, NULL, NULL, NULL, NULL, NULL, @ProfileIDOUT OUTPUT, @EmployeeID";

            CallContext ctx = new CallContext();
            SqlCommand sc = new SqlCommand(profileSQL);
            int newProfileId; 

            SqlParameter param = sc.Parameters.Add("@EntityID", System.Data.SqlDbType.Int);
            param.Value = newContactProfile.EntityID;
            param = sc.Parameters.Add("@ProfileStatusID", System.Data.SqlDbType.Int);
            param.Value = newContactProfile.ProfileStatusID;
            param = sc.Parameters.Add("@ActiveInd", System.Data.SqlDbType.Bit);
            param.Value = newContactProfile.ActiveInd;
            // Each VarChar size comes from the value's Length. A null Code, FName, Salutation,
            // CompanyName, SortName, Title, TaxID or SSN therefore throws before any database
            // call. FName is sent as @Name.
            param = sc.Parameters.Add("@Code", System.Data.SqlDbType.VarChar, newContactProfile.Code.Length);
            param.Value = newContactProfile.Code;
            param = sc.Parameters.Add("@Name", System.Data.SqlDbType.VarChar, newContactProfile.FName.Length);
            param.Value = newContactProfile.FName;
            param = sc.Parameters.Add("@Salutation", System.Data.SqlDbType.VarChar, newContactProfile.Salutation.Length);
            param.Value = newContactProfile.Salutation;
            param = sc.Parameters.Add("@CompanyName", System.Data.SqlDbType.VarChar, newContactProfile.CompanyName.Length);
            param.Value = newContactProfile.CompanyName;
            param = sc.Parameters.Add("@SortName", System.Data.SqlDbType.VarChar, newContactProfile.SortName.Length);
            param.Value = newContactProfile.SortName;
            param = sc.Parameters.Add("@Title", System.Data.SqlDbType.VarChar, newContactProfile.Title.Length);
            param.Value = newContactProfile.Title;
            // Must use the same test as the command-text choice above, so that @DOB is bound
            // exactly when the text references it.
            if (newContactProfile.DOB.ToString() != "1/1/1753 12:00:00 AM") //use this string as that is the default value for DOB
            {
                param = sc.Parameters.Add("@DOB", System.Data.SqlDbType.DateTime);
                param.Value = newContactProfile.DOB;
            }
            param = sc.Parameters.Add("@TaxID", System.Data.SqlDbType.VarChar, newContactProfile.TaxID.Length);
            param.Value = newContactProfile.TaxID;
            param = sc.Parameters.Add("@SSN", System.Data.SqlDbType.VarChar, newContactProfile.SSN.Length);
            param.Value = newContactProfile.SSN;
            param = sc.Parameters.Add("@EmployeeID", System.Data.SqlDbType.Int);
            param.Value = ctx.EmployeeId;
            // An output parameter that receives the new profile's id once the procedure has run.
            SqlParameter output = new SqlParameter();
            output.ParameterName = "@ProfileIDOUT";
            output.Direction = System.Data.ParameterDirection.Output;
            output.DbType = System.Data.DbType.Int32;
            sc.Parameters.Add(output);

            ctx.Agency.DatabaseProxy.ExecuteNonQuery(sc);
            // Read after ExecuteNonQuery. If the output comes back as DBNull, Convert.ToInt32
            // throws and the later steps do not run.
            newProfileId = Convert.ToInt32(sc.Parameters["@ProfileIDOUT"].Value);

            // Registers the new profile as a contact with the caller-supplied ProfileTypeID.
            SqlCommand sc1 = new SqlCommand("EXECUTE sCLN_ProfContactInsert @ProfileID, @ProfileTypeID, @EmployeeID");
            param = sc1.Parameters.Add("@ProfileID", System.Data.SqlDbType.Int);
            param.Value = newProfileId;
            param = sc1.Parameters.Add("@ProfileTypeID", System.Data.SqlDbType.Int);
            param.Value = newContactProfile.ProfileTypeID;
            param = sc1.Parameters.Add("@EmployeeID", System.Data.SqlDbType.Int);
            param.Value = ctx.EmployeeId;

            ctx.Agency.DatabaseProxy.ExecuteNonQuery(sc1);

            // An empty Email skips both the type lookup and the email insert; a null Email throws
            // here, after the profile and contact inserts have already run.
            if (newContactProfile.Email.Length > 0)
            {
                //assume email to start
                byte emailTypeID = 1;

                // Looks up the email method type by its description. TOP 1 means the read loop
                // sees at most one row, and if none comes back, the default of 1 is kept. GetByte
                // requires a tinyint column.
                SqlCommand sc2 = new SqlCommand("SELECT TOP 1 RollodexMethodTypeID FROM dbo.RollodexMethodType WHERE Description = 'Email'");
                using (System.Data.IDataReader rdr = ctx.Agency.DatabaseProxy.ExecuteReader(sc2))
                {
                    int emailIndex = rdr.GetOrdinal("RollodexMethodTypeID");
                    while (rdr.Read())
                    {
                        emailTypeID = rdr.GetByte(emailIndex);
                    }
                }

                //insert email record
                SqlCommand sc3 = new SqlCommand("EXECUTE sCLN_ProfRollodexInsert @ProfileID, @RollodexMethodTypeID, @Value, NULL, @Description, @EmployeeID, @AllowAutoAdd, @DistMethodInd, @OptOut");
                param = sc3.Parameters.Add("@ProfileID", System.Data.SqlDbType.Int);
                param.Value = newProfileId;
                param = sc3.Parameters.Add("@RollodexMethodTypeID", System.Data.SqlDbType.Int);
                // The byte type id is bound to an Int parameter.
                param.Value = emailTypeID;
                // No size is given for @Value or @Description, so SqlClient infers it from the
                // assigned value.
                param = sc3.Parameters.Add("@Value", System.Data.SqlDbType.VarChar);
                param.Value = newContactProfile.Email;
                param = sc3.Parameters.Add("@Description", System.Data.SqlDbType.VarChar);
                param.Value = newContactProfile.EmailDescription;
                param = sc3.Parameters.Add("@EmployeeID", System.Data.SqlDbType.Int);
                param.Value = ctx.EmployeeId;
                param = sc3.Parameters.Add("@AllowAutoAdd", System.Data.SqlDbType.Bit);
                param.Value = newContactProfile.AllowAutoAdd;
                param = sc3.Parameters.Add("@DistMethodInd", System.Data.SqlDbType.Bit);
                // The distribution-method flag is always sent as false, regardless of the profile.
                param.Value = false;
                param = sc3.Parameters.Add("@OptOut", System.Data.SqlDbType.Bit);
                param.Value = newContactProfile.OptOut;

                ctx.Agency.DatabaseProxy.ExecuteNonQuery(sc3);
            }
            return returnBool;
        }
    }
}
