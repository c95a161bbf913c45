/*
 * Implements the client service contract, mostly as reads that turn stored-procedure or inline SQL
 * results into lists and summary objects. Each operation creates its own CallContext, which
 * supplies the agency's DatabaseProxy and the calling employee id. Each read fills a parameterised
 * SqlCommand, runs it, looks up column ordinals by name and maps each row into a result object.
 * The two summary operations and the prospect summary read several result sets from one reader;
 * private Fill helpers consume those sets in the fixed order the procedure returns them, and
 * NextResult moves between them. CreateNewClient runs a chain of inserts and lookups, each of
 * which needs the profile id returned by the first insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;

namespace PxeServices.Crm
{
   /// <summary>
   /// The attribute allows ASP.NET compatibility mode without requiring it. The class declares no
   /// fields, and every operation builds its own CallContext and command, so nothing is shared
   /// between calls on one instance.
   /// </summary>
   [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
   [ServiceBehavior(Namespace = "http://services.example")]
   public class Clients : IClients
   {

      #region ProfileSummary

      /// <summary>
      /// Returns an html formatted string representation of the client profile summary for
      /// given profile.
      /// </summary>
      public GetProfileSummaryResponse GetProfileSummary(int lEntityID, int lProfileID, string sProfileClassType)
      {
         // Starts as an empty string because a ref argument must be definitely assigned before the
         // call; GetProfileSummaryHtml may then replace it with the icon company names.
         string sIconCompanyNames = "";
         string sSummaryHtml = "";
         // The CallContext gives the agency and employee id that bind the summary builder below to
         // the caller.
         CallContext clsContext = new CallContext();

         // PhxCompS.CClient produces the HTML itself; this method only copies its return value and
         // the ref output into the response object.
         PhxCompS.CClient clsClient = new PhxCompS.CClient(clsContext.Agency, clsContext.EmployeeId);
         sSummaryHtml = clsClient.GetProfileSummaryHtml(lEntityID, lProfileID, sProfileClassType, ref sIconCompanyNames);

         GetProfileSummaryResponse response = new GetProfileSummaryResponse();
         response.SummaryHtml = sSummaryHtml;
         response.IconCompanyNames = sIconCompanyNames;

         return response;
      }

      #endregion

      /// <summary>
      /// Runs sSearch_Email for the entity and key, and returns one result per row. Unlike the
      /// simple searches below, there is no row cap, so the full result set is materialised.
      /// </summary>
      public ClientEmailSearchResultList EmailSearch(int entityID, string searchKey)
      {
         CallContext clsContext = new CallContext();

         // The key is passed as a parameter and not concatenated into the EXEC text, so its
         // content never alters the statement that runs.
         SqlCommand clsSqlCommand = new SqlCommand("EXEC sSearch_Email @EntityID, @SearchKey");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         // No size is given, so SqlClient infers the VarChar length from the value at execution
         // time.
         clsSqlParam = clsSqlCommand.Parameters.Add("@SearchKey", SqlDbType.VarChar);
         clsSqlParam.Value = searchKey;

         ClientEmailSearchResultList results = new ClientEmailSearchResultList();
         ClientEmailSearchResult cerec;

         // Ordinals start at 0 and are replaced by real positions as soon as the reader opens; the
         // loop then reads by index instead of looking up each name on every row.
         int iEmailOrdinal = 0;
         int iProfileOrdinal = 0;
         int iNameOrdinal = 0;
         int iClassTypeOrdinal = 0;
         int iClassOrdinal = 0;
         int iAutoOrdinal = 0;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            // The Value column carries the e-mail address. Each name must match a result column of
            // the procedure, or GetOrdinal fails before any row is read.
            iEmailOrdinal = sqlReader.GetOrdinal("Value");
            iProfileOrdinal = sqlReader.GetOrdinal("ProfileId");
            iNameOrdinal = sqlReader.GetOrdinal("FName");
            iClassOrdinal = sqlReader.GetOrdinal("ClassName");
            iClassTypeOrdinal = sqlReader.GetOrdinal("ClassType");
            iAutoOrdinal = sqlReader.GetOrdinal("AllowAutoAdd");

            while (sqlReader.Read())
            {
               cerec = new ClientEmailSearchResult();

               // All six columns are read with no IsDBNull test, so the procedure must return a
               // non-null value for each of them in every row.
               cerec.ProfileId = sqlReader.GetInt32(iProfileOrdinal);
               cerec.ClientName = sqlReader.GetString(iNameOrdinal);
               cerec.EmailAddress = sqlReader.GetString(iEmailOrdinal);
               cerec.ProfileClassName = sqlReader.GetString(iClassOrdinal);
               cerec.ProfileClassType = sqlReader.GetString(iClassTypeOrdinal);
               cerec.AllowAutoAdd = sqlReader.GetBoolean(iAutoOrdinal);

               results.Add(cerec);
            }
         }

         return results;

      }

      /// <summary>
      /// Runs sSearch_ProfileDetails for one profile id and type, and reuses the e-mail result
      /// type. EmailAddress and AllowAutoAdd are never set here, so callers see those properties at
      /// their defaults.
      /// </summary>
      public ClientEmailSearchResultList ProfileSearch(int entityID, int profileID, string profileType)
      {
         CallContext clsContext = new CallContext();

         SqlCommand clsSqlCommand = new SqlCommand("EXEC sSearch_ProfileDetails @EntityID, @ProfileID, @ProfileType");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileType", SqlDbType.VarChar);
         clsSqlParam.Value = profileType;

         ClientEmailSearchResultList results = new ClientEmailSearchResultList();
         ClientEmailSearchResult cerec;

         int iProfileOrdinal = 0;
         int iNameOrdinal = 0;
         int iClassTypeOrdinal = 0;
         int iClassOrdinal = 0;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            // Only four columns are mapped; any other column the procedure returns is ignored.
            iProfileOrdinal = sqlReader.GetOrdinal("ProfileId");
            iNameOrdinal = sqlReader.GetOrdinal("FName");
            iClassOrdinal = sqlReader.GetOrdinal("ClassName");
            iClassTypeOrdinal = sqlReader.GetOrdinal("ClassType");

            while (sqlReader.Read())
            {
               cerec = new ClientEmailSearchResult();

               // These four reads have no DBNull guard, so a null in any of them fails the whole
               // call.
               cerec.ProfileId = sqlReader.GetInt32(iProfileOrdinal);
               cerec.ClientName = sqlReader.GetString(iNameOrdinal);
               cerec.ProfileClassName = sqlReader.GetString(iClassOrdinal);
               cerec.ProfileClassType = sqlReader.GetString(iClassTypeOrdinal);

               results.Add(cerec);
            }
         }

         return results;

      }

      /// <summary>
      /// Search Client and Employee database for names or ids based on the specified key
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="searchKey"></param>
      /// <returns></returns>
      public ClientSearchResultList2 SimpleSearchExt(int entityID, string searchKey)
      {
         // Runs the same sSearch_ClientSimple call as SimpleSearch. This variant also maps
         // Address, City, State and Zip into the richer ClientSearchResult2 record.
         CallContext clsContext = new CallContext();

         SqlCommand clsSqlCommand = new SqlCommand("EXEC sSearch_ClientSimple @EntityID, @SearchKey, @EmployeeID");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@SearchKey", SqlDbType.VarChar);
         clsSqlParam.Value = searchKey;
         clsSqlParam = clsSqlCommand.Parameters.Add("@EmployeeID", SqlDbType.Int);
         // The employee id comes from the call context and not from the caller's arguments, so the
         // procedure always sees the employee actually making the call.
         clsSqlParam.Value = clsContext.EmployeeId;

         ClientSearchResultList2 results = new ClientSearchResultList2();
         ClientSearchResult2 csrec;

         int iNameOrdinal = 0;
         int iProfileOrdinal = 0;
         int iSortNameOrdinal = 0;
         int iSecondaryOrdinal = 0;
         int iClientIDOrdinal = 0;
         int iClientTypeOrdinal = 0;
         int iProducerOrdinal = 0;
         int iCSROrdinal = 0;
         int iStatusOrdinal = 0;
         int iActiveOrdinal = 0;
         int iAddressOrdinal = 0;
         int iCityOrdinal = 0;
         int iStateOrdinal = 0;
         int iZipOrdinal = 0;

         // Counts rows added so far. The loop stops once this reaches 100, so at most 100 results
         // are returned even when the procedure yields more.
         int count = 0;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            // The fourteen ordinals are resolved once per call; a renamed or missing column in the
            // procedure output fails here, before the loop.
            iNameOrdinal = sqlReader.GetOrdinal("ClientName");
            iProfileOrdinal = sqlReader.GetOrdinal("ProfileId");
            iSortNameOrdinal = sqlReader.GetOrdinal("SortName");
            iSecondaryOrdinal = sqlReader.GetOrdinal("SecondaryName");
            iClientIDOrdinal = sqlReader.GetOrdinal("ClientID");
            iClientTypeOrdinal = sqlReader.GetOrdinal("ClientType");
            iProducerOrdinal = sqlReader.GetOrdinal("Producer");
            iCSROrdinal = sqlReader.GetOrdinal("CSR");
            iStatusOrdinal = sqlReader.GetOrdinal("Status");
            iActiveOrdinal = sqlReader.GetOrdinal("Active");
            iAddressOrdinal = sqlReader.GetOrdinal("Address");
            iCityOrdinal = sqlReader.GetOrdinal("City");
            iStateOrdinal = sqlReader.GetOrdinal("State");
            iZipOrdinal = sqlReader.GetOrdinal("Zip");



            while (sqlReader.Read())
            {
               csrec = new ClientSearchResult2();
               // ProfileId, ClientName, ClientType, Status and Active are read unguarded and must
               // be non-null. Every other column is optional and leaves its property unset when
               // the value is DBNull.
               csrec.ProfileId = sqlReader.GetInt32(iProfileOrdinal);
               csrec.ClientName = sqlReader.GetString(iNameOrdinal);


               if (!sqlReader.IsDBNull(iSortNameOrdinal))
               {
                  csrec.SortName = sqlReader.GetString(iSortNameOrdinal);
               }

               if (!sqlReader.IsDBNull(iSecondaryOrdinal))
               {
                  csrec.SecondaryName = sqlReader.GetString(iSecondaryOrdinal);
               }

               if (!sqlReader.IsDBNull(iClientIDOrdinal))
               {
                  csrec.ClientId = sqlReader.GetString(iClientIDOrdinal);
               }

               // ClientType is required even though the client id before it is optional.
               csrec.ClientType = sqlReader.GetString(iClientTypeOrdinal);

               if (!sqlReader.IsDBNull(iProducerOrdinal))
               {
                  csrec.Producer = sqlReader.GetString(iProducerOrdinal);
               }

               if (!sqlReader.IsDBNull(iCSROrdinal))
               {
                  csrec.CSR = sqlReader.GetString(iCSROrdinal);
               }

               csrec.Status = sqlReader.GetString(iStatusOrdinal);
               csrec.Active = sqlReader.GetBoolean(iActiveOrdinal);

               // The four address parts are guarded independently, so a row can carry a city with
               // no street or zip.
               if (!sqlReader.IsDBNull(iAddressOrdinal))
               {
                  csrec.Address = sqlReader.GetString(iAddressOrdinal);
               }
               if (!sqlReader.IsDBNull(iCityOrdinal))
               {
                  csrec.City = sqlReader.GetString(iCityOrdinal);
               }
               if (!sqlReader.IsDBNull(iStateOrdinal))
               {
                  csrec.State = sqlReader.GetString(iStateOrdinal);
               }
               if (!sqlReader.IsDBNull(iZipOrdinal))
               {
                  csrec.ZipCode = sqlReader.GetString(iZipOrdinal);
               }


               results.Add(csrec);
               count++;

               // The check comes after the add. With 150 matching rows, the 100th add makes count
               // 100 and breaks, and the using block then disposes the reader with 50 rows unread.
               if (count >= 100)
               {
                  break;
               }
            }
         }

         return results;

      }

      /// <summary>
      /// Search Prospect database for names or ids based on the specified key
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="searchKey"></param>
      /// <returns></returns>
      public ProspectSearchResultList SimpleProspectSearchExt(int entityID, string searchKey)
      {
         // Mirrors SimpleSearchExt against sSearch_ProspectSimple. It maps ProspectName and
         // ProspectType where the client search maps ClientName, ClientId and ClientType, and it
         // has the same 100-row cap.
         CallContext clsContext = new CallContext();

         SqlCommand clsSqlCommand = new SqlCommand("EXEC sSearch_ProspectSimple @EntityID, @SearchKey, @EmployeeID");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@SearchKey", SqlDbType.VarChar);
         clsSqlParam.Value = searchKey;
         clsSqlParam = clsSqlCommand.Parameters.Add("@EmployeeID", SqlDbType.Int);
         clsSqlParam.Value = clsContext.EmployeeId;

         ProspectSearchResultList results = new ProspectSearchResultList();
         ProspectSearchResult psrec;

         int iNameOrdinal = 0;
         int iProfileOrdinal = 0;
         int iSortNameOrdinal = 0;
         int iSecondaryOrdinal = 0;
         int iProspectTypeOrdinal = 0;
         int iProducerOrdinal = 0;
         int iCSROrdinal = 0;
         int iStatusOrdinal = 0;
         int iActiveOrdinal = 0;
         int iAddressOrdinal = 0;
         int iCityOrdinal = 0;
         int iStateOrdinal = 0;
         int iZipOrdinal = 0;

         // Row counter for the 100-result cap applied at the end of the loop.
         int count = 0;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            // ProspectName replaces the ClientName column used by the client search; the remaining
            // names are the same as in SimpleSearchExt.
            iNameOrdinal = sqlReader.GetOrdinal("ProspectName");
            iProfileOrdinal = sqlReader.GetOrdinal("ProfileId");
            iSortNameOrdinal = sqlReader.GetOrdinal("SortName");
            iSecondaryOrdinal = sqlReader.GetOrdinal("SecondaryName");
            iProspectTypeOrdinal = sqlReader.GetOrdinal("ProspectType");
            iProducerOrdinal = sqlReader.GetOrdinal("Producer");
            iCSROrdinal = sqlReader.GetOrdinal("CSR");
            iStatusOrdinal = sqlReader.GetOrdinal("Status");
            iActiveOrdinal = sqlReader.GetOrdinal("Active");
            iAddressOrdinal = sqlReader.GetOrdinal("Address");
            iCityOrdinal = sqlReader.GetOrdinal("City");
            iStateOrdinal = sqlReader.GetOrdinal("State");
            iZipOrdinal = sqlReader.GetOrdinal("Zip");

            while (sqlReader.Read())
            {
               psrec = new ProspectSearchResult();
               // ProfileId, ProspectName, ProspectType, Status and Active are read without a
               // DBNull test; the rest are optional.
               psrec.ProfileId = sqlReader.GetInt32(iProfileOrdinal);
               psrec.ProspectName = sqlReader.GetString(iNameOrdinal);


               if (!sqlReader.IsDBNull(iSortNameOrdinal))
               {
                  psrec.SortName = sqlReader.GetString(iSortNameOrdinal);
               }

               if (!sqlReader.IsDBNull(iSecondaryOrdinal))
               {
                  psrec.SecondaryName = sqlReader.GetString(iSecondaryOrdinal);
               }

               psrec.ProspectType = sqlReader.GetString(iProspectTypeOrdinal);

               if (!sqlReader.IsDBNull(iProducerOrdinal))
               {
                  psrec.Producer = sqlReader.GetString(iProducerOrdinal);
               }

               if (!sqlReader.IsDBNull(iCSROrdinal))
               {
                  psrec.CSR = sqlReader.GetString(iCSROrdinal);
               }

               psrec.Status = sqlReader.GetString(iStatusOrdinal);
               psrec.Active = sqlReader.GetBoolean(iActiveOrdinal);

               if (!sqlReader.IsDBNull(iAddressOrdinal))
               {
                  psrec.Address = sqlReader.GetString(iAddressOrdinal);
               }
               if (!sqlReader.IsDBNull(iCityOrdinal))
               {
                  psrec.City = sqlReader.GetString(iCityOrdinal);
               }
               if (!sqlReader.IsDBNull(iStateOrdinal))
               {
                  psrec.State = sqlReader.GetString(iStateOrdinal);
               }
               if (!sqlReader.IsDBNull(iZipOrdinal))
               {
                  psrec.ZipCode = sqlReader.GetString(iZipOrdinal);
               }


               results.Add(psrec);
               count++;

               // Same cap as the client searches: with 100 or more rows, exactly 100 results are
               // returned.
               if (count >= 100)
               {
                  break;
               }
            }
         }

         return results;

      }

      /// <summary>
      /// Search Client and Employee database for names or ids based on the specified key
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="searchKey"></param>
      /// <returns></returns>
      public ClientSearchResultList SimpleSearch(int entityID, string searchKey)
      {
         // Same procedure and arguments as SimpleSearchExt, but only the first ten columns are
         // mapped into the smaller ClientSearchResult. Any address columns in the result set are
         // not read.
         CallContext clsContext = new CallContext();

         SqlCommand clsSqlCommand = new SqlCommand("EXEC sSearch_ClientSimple @EntityID, @SearchKey, @EmployeeID");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@SearchKey", SqlDbType.VarChar);
         clsSqlParam.Value = searchKey;
         clsSqlParam = clsSqlCommand.Parameters.Add("@EmployeeID", SqlDbType.Int); 
            clsSqlParam.Value = clsContext.EmployeeId;

         ClientSearchResultList results = new ClientSearchResultList();
         ClientSearchResult csrec;

         int iNameOrdinal = 0;
         int iProfileOrdinal = 0;
         int iSortNameOrdinal = 0;
         int iSecondaryOrdinal = 0;
         int iClientIDOrdinal = 0;
         int iClientTypeOrdinal = 0;
         int iProducerOrdinal = 0;
         int iCSROrdinal = 0;
         int iStatusOrdinal = 0;
         int iActiveOrdinal = 0;

         // Row counter for the 100-result cap.
         int count = 0;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            // Ordinals are resolved for ten columns only; any further columns in the set do not
            // need to exist for this method to work.
            iNameOrdinal = sqlReader.GetOrdinal("ClientName");
            iProfileOrdinal = sqlReader.GetOrdinal("ProfileId");
            iSortNameOrdinal = sqlReader.GetOrdinal("SortName");
            iSecondaryOrdinal = sqlReader.GetOrdinal("SecondaryName");
            iClientIDOrdinal = sqlReader.GetOrdinal("ClientID");
            iClientTypeOrdinal = sqlReader.GetOrdinal("ClientType");
            iProducerOrdinal = sqlReader.GetOrdinal("Producer");
            iCSROrdinal = sqlReader.GetOrdinal("CSR");
            iStatusOrdinal = sqlReader.GetOrdinal("Status");
            iActiveOrdinal = sqlReader.GetOrdinal("Active");

            while (sqlReader.Read())
            {
               csrec = new ClientSearchResult();
               // ProfileId, ClientName, ClientType, Status and Active must be non-null; SortName,
               // SecondaryName, ClientID, Producer and CSR are optional.
               csrec.ProfileId = sqlReader.GetInt32(iProfileOrdinal);
               csrec.ClientName = sqlReader.GetString(iNameOrdinal);


               if (!sqlReader.IsDBNull(iSortNameOrdinal))
               {
                  csrec.SortName = sqlReader.GetString(iSortNameOrdinal);
               }

               if (!sqlReader.IsDBNull(iSecondaryOrdinal))
               {
                  csrec.SecondaryName = sqlReader.GetString(iSecondaryOrdinal);
               }

               if (!sqlReader.IsDBNull(iClientIDOrdinal))
               {
                  csrec.ClientId = sqlReader.GetString(iClientIDOrdinal);
               }

               csrec.ClientType = sqlReader.GetString(iClientTypeOrdinal);

               if (!sqlReader.IsDBNull(iProducerOrdinal))
               {
                  csrec.Producer = sqlReader.GetString(iProducerOrdinal);
               }

               if (!sqlReader.IsDBNull(iCSROrdinal))
               {
                  csrec.CSR = sqlReader.GetString(iCSROrdinal);
               }

               csrec.Status = sqlReader.GetString(iStatusOrdinal);
               csrec.Active = sqlReader.GetBoolean(iActiveOrdinal);



               results.Add(csrec);
               count++;

               // Stops after the 100th added row, as in the other simple searches.
               if (count >= 100)
               {
                  break;
               }
            }
         }

         return results;

      }

      /// <summary>
      /// Builds one ContactImport per profile by folding that profile's rolodex rows together. The
      /// query returns one row per profile and contact method, and the loop depends on its ORDER BY
      /// ProfileID to see each profile's rows consecutively.
      /// </summary>
      public ContactImportList ImportContacts(int entityID, string searchKey)
      {
         CallContext clsContext = new CallContext();

         // The query keeps rows for profiles in the entity with ProfileClassID 1 whose full name,
         // sort name or any type 101 or 102 value contains the key. The profile must also own at
         // least one non-empty type 101 or 102 value. Rows of types 4, 151, 152 and 154 are
         // excluded. fSYS_UserPermission is evaluated per profile, and a profile passes when it
         // returns 1 or when the employee id is 0.
         SqlCommand clsSqlCommand = new SqlCommand("SELECT P.ProfileID,FullName = " +
                                                   "dbo.fSYS_FullName(P.FName,P.MName,P.LName)," +
                                                   "RollodexMethodTypeID,Value,Ext " +
                                                   "FROM dbo.Profile P " +
                                                   "LEFT JOIN dbo.ProfileClassLookup PCL " +
                                                         "ON P.ProfileID = PCL.ProfileID " +
                                                   "LEFT JOIN dbo.RollodexMethod R " +
                                                         "On P.ProfileID = R.ProfileID " +
                                                   "CROSS APPLY " +
                                                      "(SELECT dbo.fSYS_UserPermission(@EntityID, @EmployeeID, P.ProfileID, NULL) as Access) as UP " +
                                                   "WHERE R.RollodexMethodTypeID NOT IN (4,151,152,154) " +
                                                         "AND P.EntityID = @EntityID " +
                                                         "AND (UP.Access = 1 OR @EmployeeID = 0) " +
                                                         "AND PCL.ProfileClassID = 1 " +
                                                         "AND(dbo.fSYS_FullName(P.FName,P.MName,P.LName) LIKE '%' + @SearchKey + '%' " +
                                                            "OR P.SortName LIKE '%' + @SearchKey + '%' " +
                                                            "OR EXISTS (SELECT 1 FROM RollodexMethod R " +
                                                                        "WHERE RollodexMethodTypeID IN (101, 102) " + 
                                                                              "AND P.ProfileID = R.ProfileID " + 
                                                                              "AND Value LIKE '%' + @SearchKey + '%' )" +
                                                             ") " +
                                                   "And P.ProfileID In(SELECT P.ProfileID " +
                                                   "FROM dbo.Profile P " +
                                                   "LEFT JOIN dbo.RollodexMethod R " +
                                                   "On P.ProfileID = R.ProfileID " +
                                                   "WHERE R.RollodexMethodTypeID In (101,102) " +
                                                   "AND NOT LEN(R.Value) = 0)" +
                                                   " ORDER BY P.ProfileID ");


         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         // The parameter size is set to the key's length; a null key throws NullReferenceException
         // here, before any query runs. In the SQL the key is wrapped in % wildcards, so it
         // matches as a substring.
         clsSqlParam = clsSqlCommand.Parameters.Add("@SearchKey", SqlDbType.VarChar, searchKey.Length);
         clsSqlParam.Value = searchKey;
         clsSqlParam = clsSqlCommand.Parameters.Add("@EmployeeID", SqlDbType.Int);
         clsSqlParam.Value = clsContext.EmployeeId;

         ContactImportList results = new ContactImportList();
         ContactImport cirec;

         int iProfileOrdinal = 0;
         int iFullNameOrdinal = 0;
         int iRollodexTypeOrdinal = 0;
         int iValueOrdinal = 0;
         int iExtOrdinal = 0;
         // Becomes true once the record under construction takes any recognised row. It decides
         // whether the final record is added after the loop.
         bool hasContent = false;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            iProfileOrdinal = sqlReader.GetOrdinal("ProfileID");
            iFullNameOrdinal = sqlReader.GetOrdinal("FullName");
            iRollodexTypeOrdinal = sqlReader.GetOrdinal("RollodexMethodTypeID");
            iValueOrdinal = sqlReader.GetOrdinal("Value");
            iExtOrdinal = sqlReader.GetOrdinal("Ext");
            // Profile id of the previous row, where -1 means no row has been read yet, so the
            // first row never triggers a flush. iEmailCount counts type 102 values already placed
            // for the current profile.
            int iProfileId = -1;
            int iEmailCount = 0;

            // The optional phone, fax and secondary e-mail fields start as empty strings, so a
            // profile lacking a method sends an empty value and not null. Email1, ProfileId and
            // FullName are not preset.
            cirec = new ContactImport();
            cirec.Email2 = String.Empty;
            cirec.Email3 = string.Empty;
            cirec.BuisnessPhone = string.Empty;
            cirec.Fax = string.Empty;
            cirec.MobilePhone = string.Empty;
            cirec.PrimaryPhone = string.Empty;

            while (sqlReader.Read())
            {
               
               // A change of profile id closes the record for the previous profile: it is added,
               // and a fresh record with the same empty defaults and reset counters replaces it.
               // For rows with profiles 7, 7, 9, the third row adds profile 7's record before it
               // starts filling profile 9's.
               if (iProfileId != sqlReader.GetDefaultableInt32(iProfileOrdinal) && iProfileId != -1)
               {
                  results.Add(cirec);
                  cirec = new ContactImport();
                  cirec.Email2 = string.Empty;
                  cirec.Email3 = string.Empty;
                  cirec.BuisnessPhone = string.Empty;
                  cirec.Fax = string.Empty;
                  cirec.MobilePhone = string.Empty;
                  cirec.PrimaryPhone = string.Empty;
                  hasContent = false;
                  iEmailCount = 0;
               }
               // GetByte needs the type column to be a single-byte integer. Every recognised type
               // also sets ProfileId and FullName, so a record has both once it takes any row. Any
               // other type code falls through and leaves the record as it was.
               switch (sqlReader.GetByte(iRollodexTypeOrdinal))
               {
                  case 1:
                     cirec.ProfileId = sqlReader.GetDefaultableInt32(iProfileOrdinal);
                     cirec.FullName = sqlReader.GetDefaultableString(iFullNameOrdinal);
                     // Phone values pass through AppendImportExt, so a value of 5551234 with
                     // extension 22 becomes '5551234 x22', and extension 0 leaves it unchanged.
                     cirec.PrimaryPhone = AppendImportExt(sqlReader.GetDefaultableString(iValueOrdinal), sqlReader.GetDefaultableInt32(iExtOrdinal));
                     hasContent = true;
                     break;
                  case 2:
                     cirec.ProfileId = sqlReader.GetDefaultableInt32(iProfileOrdinal);
                     cirec.FullName = sqlReader.GetDefaultableString(iFullNameOrdinal);
                     // The business phone follows the same extension rule as the primary phone.
                     cirec.BuisnessPhone = AppendImportExt(sqlReader.GetDefaultableString(iValueOrdinal), sqlReader.GetDefaultableInt32(iExtOrdinal));
                     hasContent = true;
                     break;
                  case 3:
                     cirec.ProfileId = sqlReader.GetDefaultableInt32(iProfileOrdinal);
                     cirec.FullName = sqlReader.GetDefaultableString(iFullNameOrdinal);
                     // The fax also keeps its extension through AppendImportExt.
                     cirec.Fax = AppendImportExt(sqlReader.GetDefaultableString(iValueOrdinal), sqlReader.GetDefaultableInt32(iExtOrdinal));
                     hasContent = true;
                     break;
                  case 101:
                     cirec.ProfileId = sqlReader.GetDefaultableInt32(iProfileOrdinal);
                     cirec.FullName = sqlReader.GetDefaultableString(iFullNameOrdinal);
                     // A later type 101 row for the same profile overwrites Email1, so only the
                     // last such row in reader order survives.
                     cirec.Email1 = sqlReader.GetDefaultableString(iValueOrdinal);
                     hasContent = true;
                     break;
                  case 102:
                     cirec.ProfileId = sqlReader.GetDefaultableInt32(iProfileOrdinal);
                     cirec.FullName = sqlReader.GetDefaultableString(iFullNameOrdinal);
                     // The first two type 102 rows fill Email2 and then Email3 in row order. A
                     // third or later row is dropped, because the counter stops at 2 and neither
                     // branch matches.
                     if (iEmailCount == 0)
                     { cirec.Email2 = sqlReader.GetDefaultableString(iValueOrdinal); iEmailCount++; }
                     else if (iEmailCount == 1)
                     { cirec.Email3 = sqlReader.GetDefaultableString(iValueOrdinal); iEmailCount++; }
                     hasContent = true;
                     break;
                  case 153:
                     cirec.ProfileId = sqlReader.GetDefaultableInt32(iProfileOrdinal);
                     cirec.FullName = sqlReader.GetDefaultableString(iFullNameOrdinal);
                     // Mobile numbers are copied without AppendImportExt, so any extension on a
                     // type 153 row is not shown.
                     cirec.MobilePhone= sqlReader.GetDefaultableString(iValueOrdinal);
                     hasContent = true;
                     break;
               }
               

               // Saved after the switch so the next row can tell whether the profile changed.
               iProfileId = sqlReader.GetDefaultableInt32(iProfileOrdinal);
            }
         }

         // The last profile has no following row to trigger its add, so it is added here.
         // hasContent keeps out a blank record when the query returned no rows or the last rows
         // had no recognised type.
         if (hasContent)
         {
            results.Add(cirec);
         }

         return results;

      }

      /// <summary>
      /// Appends " x" and the extension to an imported number, as the summaries write it. A
      /// missing or zero extension adds nothing.
      /// </summary>
      internal static string AppendImportExt(string phone, int ext)
      {
         // For ('5551234', 15) this returns '5551234 x15'; a negative extension such as -3 is not
         // filtered and gives '5551234 x-3'.
         return ext != 0 ? phone + " x" + ext.ToString() : phone;
      }

      /// <summary>
      /// Returns a client summary object for a specific client.
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="profileID"></param>
      /// <returns></returns>
      public ClientSummary GetClientSummary(int entityID, int profileID)
      {
         // Reads the seven result sets of sCLN_GetClient into one ClientSummary. Each helper
         // consumes the current set, and NextResult then moves the reader to the next one.
         ClientSummary summary = null;
         CallContext clsContext = null;
         SqlCommand clsSqlCommand = null;
         SqlParameter clsSqlParam = null;

         summary = new ClientSummary();
         clsContext = new CallContext();
         clsSqlCommand = new SqlCommand("EXEC sCLN_GetClient @EntityID, @ProfileID, @EmployeeID");

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@EmployeeID", SqlDbType.Int);
         // Passing the context's employee id lets the procedure shape the result for the caller,
         // as the searches do.
         clsSqlParam.Value = clsContext.EmployeeId;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            // The call order must match the procedure's result-set order: profile, accounting,
            // notes, claims, policies, contact info and individuals. If two calls are swapped,
            // GetOrdinal looks for columns in the wrong set and fails.
            FillSummaryFromProfile(sqlReader, summary);
            // FillSummaryFromProfile reads at most one row, so NextResult also discards any
            // further rows in the profile set.
            sqlReader.NextResult();
            FillSummaryFromAccounting(sqlReader, summary);
            // The accounting helper likewise reads only its first row before this advance.
            sqlReader.NextResult();
            FillSummaryFromNotes(sqlReader, summary);
            sqlReader.NextResult();
            FillSummaryFromClaims(sqlReader, summary);
            sqlReader.NextResult();
            FillSummaryFromPolicies(sqlReader, summary);
            sqlReader.NextResult();
            FillSummaryFromContactInfo(sqlReader, summary);
            sqlReader.NextResult();
            FillSummaryFromIndividuals(sqlReader, summary);
            // This last advance moves past the individuals set; the reader is disposed right
            // after, so it has no further effect on the summary.
            sqlReader.NextResult();
         }

         return summary;

      }

      #region GetClientSummary Helpers

      /// <summary>
      /// Populate profile related properties of the client summary
      /// </summary>
      /// <param name="clsReader"></param>
      /// <param name="clsSummary"></param>
      private bool FillBaseSummaryFromProfile(System.Data.IDataReader clsReader, ClientSummaryBase clsSummary)
      {
         int iOrdinal = 0;
         bool bResult = false;

         // Reads only the first row of the current set. The return value tells callers whether a
         // profile row existed, and ProfileID and Name stay unset when it did not or when their
         // columns are DBNull.
         bResult = clsReader.Read();

         if (bResult)
         {
            // Ordinals are looked up only after a successful Read, so an empty set needs none of
            // these columns to exist.
            iOrdinal = clsReader.GetOrdinal("ProfileID");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.ProfileID = clsReader.GetInt32(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("FullName");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.Name = clsReader.GetString(iOrdinal);
            }

         }

         return bResult;

      }

      private void FillSummaryFromProfile(System.Data.IDataReader clsReader, ClientSummary clsSummary)
      {
         int iOrdinal = 0;

         // Address, phone, fax, e-mail and web are filled only when the base helper found a row.
         // Otherwise Address stays unassigned instead of becoming an empty PostalAddress.
         if (FillBaseSummaryFromProfile(clsReader, clsSummary))
         {
            // A new PostalAddress is created for each summary; any line whose column is DBNull
            // keeps that object's default.
            clsSummary.Address = new PostalAddress();

            iOrdinal = clsReader.GetOrdinal("Addr1");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.Address.AddressLine1 = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("Addr2");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.Address.AddressLine2 = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("City");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.Address.City = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("State");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.Address.StateCd = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("ZIP");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.Address.PostalCode = clsReader.GetString(iOrdinal);
            }

            //contact information
            string clientPhone = "";
            // clientPhone starts empty, so a DBNull phone with a non-zero extension still yields
            // text such as ' x12'.
            string clientPhoneExt = null;
            iOrdinal = clsReader.GetOrdinal("Phone");
            long num;
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clientPhone = clsReader.GetString(iOrdinal);
               if (clientPhone.Length > 0)
               {
                  // Only values that parse as a whole number are reformatted; anything else, such
                  // as '555-1234', passes through unchanged. A parsed value is left-padded with
                  // spaces to ten characters and split 3-3-4, so '8005551234' becomes
                  // '800-555-1234' and '5551234' pads to '   5551234' and becomes '   -555-1234'.
                  if (long.TryParse(clientPhone, out num))
                  {
                     clientPhone = clientPhone.PadLeft(10, ' ');
                     clientPhone = string.Format("{0}-{1}-{2}", clientPhone.Substring(0, 3), clientPhone.Substring(3, 3), clientPhone.Substring(6, 4));
                  }
               }
            }

            iOrdinal = clsReader.GetOrdinal("PhoneExt");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               // The extension is an integer column, and 0 means no extension. PhoneExt 0 leaves
               // '800-555-1234' unchanged, while PhoneExt 12 gives '800-555-1234 x12'.
               clientPhoneExt = clsReader.GetInt32(iOrdinal).ToString();
               if (clientPhoneExt != "0")
               {
                  clientPhone = clientPhone + " x" + clientPhoneExt;
               }
            }

            clsSummary.Phone = clientPhone;

            // Both working strings are reset before the fax pass, so nothing from the phone
            // carries into Fax.
            clientPhone = "";
            clientPhoneExt = "";

            iOrdinal = clsReader.GetOrdinal("Fax");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clientPhone = clsReader.GetString(iOrdinal);
               if (clientPhone.Length > 0)
               {
                  // The fax uses the same parse, pad and 3-3-4 split as the phone, and the FaxExt
                  // column follows the same zero rule.
                  if (long.TryParse(clientPhone, out num))
                  {
                     clientPhone = clientPhone.PadLeft(10, ' ');
                     clientPhone = string.Format("{0}-{1}-{2}", clientPhone.Substring(0, 3), clientPhone.Substring(3, 3), clientPhone.Substring(6, 4));
                  }
               }
            }

            iOrdinal = clsReader.GetOrdinal("FaxExt");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clientPhoneExt = clsReader.GetInt32(iOrdinal).ToString();
               if (clientPhoneExt != "0")
               {
                  clientPhone = clientPhone + " x" + clientPhoneExt;
               }
            }

            clsSummary.Fax = clientPhone;

            // E-mail and web address are copied as stored, without any formatting.
            iOrdinal = clsReader.GetOrdinal("Email");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.Email = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("Web");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.WebSite = clsReader.GetString(iOrdinal);
            }

         }

      }
      private void FillSummaryFromAccounting(System.Data.IDataReader clsReader, ClientSummary clsSummary)
      {

         int iOrdinal = 0;

         ClientSummary.BalancePeriod period = null;

         // Reads one row from the accounting set. When the set is empty, the summary gets no
         // employee names, client type, balances or sales figures, and BalancePeriods stays empty.
         if (clsReader.Read())
         {
            //Get employee names
            iOrdinal = clsReader.GetOrdinal("Producer");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.ProducerName = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("CSR");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.CSRName = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("AccountingContact");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.AccountingContactName = clsReader.GetString(iOrdinal);
            }

            //General information
            iOrdinal = clsReader.GetOrdinal("ClientType");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.ClientType = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("ClientStatus");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.ClientStatus = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("ClientSince");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               // ClientSince arrives as text and is parsed by DateTime.Parse under the current
               // culture. A string that is not a date throws FormatException and ends the whole
               // GetClientSummary call.
               clsSummary.ClientSinceDt = DateTime.Parse(clsReader.GetString(iOrdinal));
            }

            //Balance Details    
            #region Balance Info

            period = new ClientSummary.BalancePeriod();
            // Five periods are appended in a fixed order: current, 30, 60, 90 and over 90, so each
            // period's position in BalancePeriods identifies it. The current period is never
            // marked overdue.
            iOrdinal = clsReader.GetOrdinal("BalCurrentLabel");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               period.Label = clsReader.GetString(iOrdinal);
            }
            iOrdinal = clsReader.GetOrdinal("CurrBalance");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               period.Balance = clsReader.GetDecimal(iOrdinal);
            }
            // The current period goes into the list whatever its balance, like the four aged
            // periods after it.
            clsSummary.BalancePeriods.Add(period);


            period = new ClientSummary.BalancePeriod();
            iOrdinal = clsReader.GetOrdinal("Bal30Label");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               period.Label = clsReader.GetString(iOrdinal);
            }
            iOrdinal = clsReader.GetOrdinal("ACBal30");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               period.Balance = clsReader.GetDecimal(iOrdinal);
            }
            // A positive aged balance marks its period overdue. A DBNull balance leaves Balance at
            // its initial value, and a zero or negative balance leaves IsOverdue untouched.
            if (period.Balance > 0) period.IsOverdue = true;
            clsSummary.BalancePeriods.Add(period);


            period = new ClientSummary.BalancePeriod();
            iOrdinal = clsReader.GetOrdinal("Bal60Label");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               period.Label = clsReader.GetString(iOrdinal);
            }
            iOrdinal = clsReader.GetOrdinal("ACBal60");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               period.Balance = clsReader.GetDecimal(iOrdinal);
            }
            if (period.Balance > 0) period.IsOverdue = true;
            clsSummary.BalancePeriods.Add(period);


            period = new ClientSummary.BalancePeriod();
            iOrdinal = clsReader.GetOrdinal("Bal90Label");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               period.Label = clsReader.GetString(iOrdinal);
            }
            iOrdinal = clsReader.GetOrdinal("ACBal90");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               period.Balance = clsReader.GetDecimal(iOrdinal);
            }
            if (period.Balance > 0) period.IsOverdue = true;
            clsSummary.BalancePeriods.Add(period);


            period = new ClientSummary.BalancePeriod();
            iOrdinal = clsReader.GetOrdinal("Bal90PlusLabel");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               period.Label = clsReader.GetString(iOrdinal);
            }
            // The column name contains a plus sign, so it must be looked up by this exact text.
            iOrdinal = clsReader.GetOrdinal("ACBal90+");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               period.Balance = clsReader.GetDecimal(iOrdinal);
            }
            if (period.Balance > 0) period.IsOverdue = true;
            clsSummary.BalancePeriods.Add(period);
            #endregion

            // Terms, finance charges and monthly statements are copied as the text the procedure
            // returns, not converted to numbers or flags.
            iOrdinal = clsReader.GetOrdinal("Terms");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.ReceivableTerms = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("FinanceCharges");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.GenerateFinanceCharges = clsReader.GetString(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("Statements");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.PrintMonthlyStatements = clsReader.GetString(iOrdinal);
            }

            #region Sales Volume             

            // The YTD columns fill the year-to-date sales figures and the FI columns fill the
            // future figures. Each is read as a decimal and left unset on DBNull.
            iOrdinal = clsReader.GetOrdinal("YTDAgencyBill");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.SalesAgencyBillYTD = clsReader.GetDecimal(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("YTDDirectBill");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.SalesDirectBillYTD = clsReader.GetDecimal(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("FIAgencyBill");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.SalesAgencyBillFuture = clsReader.GetDecimal(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("FIDirectBill");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.SalesDirectBillFuture = clsReader.GetDecimal(iOrdinal);
            }
            #endregion
         }

      }

      /// <summary>
      /// Maps every row of the notes set into an OpenItem. Ordinals are taken before the first
      /// Read, which also works when the set is empty.
      /// </summary>
      private void FillSummaryFromNotes(System.Data.IDataReader clsReader, ClientSummary clsSummary)
      {
         int iNoteIDOrdinal = 0;
         int iReminderDtOrdinal = 0;
         int iNoteTitleOrdinal = 0;
         int iLastUpdatedOrdinal = 0;

         ClientSummary.OpenItem oi = null;

         //Get open notes/alarms
         iNoteIDOrdinal = clsReader.GetOrdinal("NoteID");
         iReminderDtOrdinal = clsReader.GetOrdinal("ReminderDate");
         iNoteTitleOrdinal = clsReader.GetOrdinal("NoteTitle");
         iLastUpdatedOrdinal = clsReader.GetOrdinal("LastUpdated");

         while (clsReader.Read())
         {
            oi = new ClientSummary.OpenItem();

            // Each field is guarded separately, so a note can lack an id, title or date and still
            // be listed.
            if (!clsReader.IsDBNull(iNoteIDOrdinal))
            {
               oi.NoteID = clsReader.GetInt32(iNoteIDOrdinal);
            }

            if (!clsReader.IsDBNull(iReminderDtOrdinal))
            {
               // ReminderDate is text parsed by DateTime.Parse, while LastUpdated below is a
               // native date column. A malformed reminder string throws FormatException and ends
               // the summary call.
               oi.ReminderDt = DateTime.Parse(clsReader.GetString(iReminderDtOrdinal));
            }

            if (!clsReader.IsDBNull(iNoteTitleOrdinal))
            {
               oi.NoteTitle = clsReader.GetString(iNoteTitleOrdinal);
            }

            if (!clsReader.IsDBNull(iLastUpdatedOrdinal))
            {
               oi.LastUpdateDt = clsReader.GetDateTime(iLastUpdatedOrdinal);
            }

            clsSummary.OpenItems.Add(oi);
         }
      }

      /// <summary>
      /// Takes ClientSummaryBase so that GetClientSummary and GetClientSummaryWithDocTree can both
      /// use it. Each row becomes one Claim appended to Claims, in reader order.
      /// </summary>
      private void FillSummaryFromClaims(System.Data.IDataReader clsReader, ClientSummaryBase clsSummary)
      {
         int iPolClaimIDOrdinal = 0;
         int iClaimCodeOrdinal = 0;
         int iStatusOrdinal = 0;
         int iLossDtOrdinal = 0;
         int iPolicyNoOrdinal = 0;
         int iHasComment = 0;

         ClientSummaryBase.Claim cl = null;

         //Get claims
         iPolClaimIDOrdinal = clsReader.GetOrdinal("PolClaimID");
         iClaimCodeOrdinal = clsReader.GetOrdinal("ClaimCode");
         iStatusOrdinal = clsReader.GetOrdinal("Status");
         iLossDtOrdinal = clsReader.GetOrdinal("LossDt");
         iPolicyNoOrdinal = clsReader.GetOrdinal("PolicyNo");
         // CommentLogo is read as a marker column and not as a comment body.
         iHasComment = clsReader.GetOrdinal("CommentLogo");

         while (clsReader.Read())
         {
            cl = new ClientSummaryBase.Claim();


            if (!clsReader.IsDBNull(iPolClaimIDOrdinal))
            {
               cl.ClaimID = clsReader.GetInt32(iPolClaimIDOrdinal);
            }

            if (!clsReader.IsDBNull(iClaimCodeOrdinal))
            {
               cl.ClaimNo = clsReader.GetString(iClaimCodeOrdinal);
            }

            if (!clsReader.IsDBNull(iStatusOrdinal))
            {
               cl.Status = clsReader.GetString(iStatusOrdinal);
            }

            if (!clsReader.IsDBNull(iLossDtOrdinal))
            {
               cl.LossDt = clsReader.GetDateTime(iLossDtOrdinal);
            }

            if (!clsReader.IsDBNull(iPolicyNoOrdinal))
            {
               cl.PolicyNo = clsReader.GetString(iPolicyNoOrdinal);
            }

            if (!clsReader.IsDBNull(iHasComment))
            {
               // HasComment becomes true only when the column holds exactly 'CommentLogo',
               // compared case-sensitively. Any other text or DBNull leaves it false.
               if (clsReader.GetString(iHasComment) == "CommentLogo")
               {
                  cl.HasComment = true;
               }
            }

            clsSummary.Claims.Add(cl);

         }

      }

      /// <summary>
      /// Shared by both client summaries, like the claims helper. Every row produces one Policy,
      /// with every column optional.
      /// </summary>
      private void FillSummaryFromPolicies(System.Data.IDataReader clsReader, ClientSummaryBase clsSummary)
      {
         int iPolicyIDOrdinal = 0;
         int iPolicyNoOrdinal = 0;
         int iStatusOrdinal = 0;
         int iEffDtOrdinal = 0;
         int iLOBCodeOrdinal = 0;
         int iProducerOrdinal = 0;
         int iCSROrdinal = 0;
         int iCompanyLogoOrdinal = 0;
         int iHasComment = 0;

         ClientSummaryBase.Policy pol = null;

         iPolicyIDOrdinal = clsReader.GetOrdinal("PolicyID");
         iPolicyNoOrdinal = clsReader.GetOrdinal("PolicyNo");
         iStatusOrdinal = clsReader.GetOrdinal("Status");
         iEffDtOrdinal = clsReader.GetOrdinal("EffDt");
         iLOBCodeOrdinal = clsReader.GetOrdinal("LOBCode");
         iProducerOrdinal = clsReader.GetOrdinal("Producer");
         iCSROrdinal = clsReader.GetOrdinal("CSR");
         // CompanyLogo is copied as text, unlike CommentLogo, which only sets a flag.
         iCompanyLogoOrdinal = clsReader.GetOrdinal("CompanyLogo");
         iHasComment = clsReader.GetOrdinal("CommentLogo");

         while (clsReader.Read())
         {
            pol = new ClientSummaryBase.Policy();


            if (!clsReader.IsDBNull(iPolicyIDOrdinal))
            {
               pol.PolicyID = clsReader.GetInt32(iPolicyIDOrdinal);
            }

            if (!clsReader.IsDBNull(iPolicyNoOrdinal))
            {
               pol.PolicyNo = clsReader.GetString(iPolicyNoOrdinal);
            }

            if (!clsReader.IsDBNull(iStatusOrdinal))
            {
               pol.Status = clsReader.GetString(iStatusOrdinal);
            }

            if (!clsReader.IsDBNull(iEffDtOrdinal))
            {
               pol.EffDt = clsReader.GetDateTime(iEffDtOrdinal);
            }

            if (!clsReader.IsDBNull(iLOBCodeOrdinal))
            {
               pol.LOBCd = clsReader.GetString(iLOBCodeOrdinal);
            }

            if (!clsReader.IsDBNull(iProducerOrdinal))
            {
               pol.ProducerName = clsReader.GetString(iProducerOrdinal);
            }

            if (!clsReader.IsDBNull(iCSROrdinal))
            {
               pol.CSRName = clsReader.GetString(iCSROrdinal);
            }

            if (!clsReader.IsDBNull(iCompanyLogoOrdinal))
            {
               pol.CompanyLogo = clsReader.GetString(iCompanyLogoOrdinal);
            }

            if (!clsReader.IsDBNull(iHasComment))
            {
               // Uses the same exact-match marker rule as the claims helper.
               if (clsReader.GetString(iHasComment) == "CommentLogo")
               {
                  pol.HasComment = true;
               }
            }

            clsSummary.Policies.Add(pol);
         }

      }

      /// <summary>
      /// Fills AdditionalContactInfos from the contact-info set. Value is formatted like the
      /// profile phone, and Ext is appended unless it is 0.
      /// </summary>
      private void FillSummaryFromContactInfo(System.Data.IDataReader clsReader, ClientSummary clsSummary)
      {
         int iTypeOrdinal = 0;
         int iValueOrdinal = 0;
         int iExtOrdinal = 0;
         int iDescOrdinal = 0;
         // extStr is declared outside the loop but is reassigned before use in every row that has
         // an extension, so no value carries from one row to the next.
         string extStr = null;
         ClientSummary.ContactInfo ci;

         //Get contact into for additional phones 
         iTypeOrdinal = clsReader.GetOrdinal("Type");
         iValueOrdinal = clsReader.GetOrdinal("Value");
         iExtOrdinal = clsReader.GetOrdinal("Ext");
         iDescOrdinal = clsReader.GetOrdinal("Description");

         while (clsReader.Read())
         {
            ci = new ClientSummary.ContactInfo();
            if (!clsReader.IsDBNull(iTypeOrdinal))
            {
               ci.Type = clsReader.GetString(iTypeOrdinal);
            }

            //phone number
            string contact = "";
            // A value that is not a number, such as an e-mail address, fails TryParse and is kept
            // unchanged. A numeric value gets the ten-character left pad and 3-3-4 split, so
            // '8005551234' becomes '800-555-1234'.
            if (!clsReader.IsDBNull(iValueOrdinal))
            {
               contact = clsReader.GetString(iValueOrdinal);
               long num;
               if (contact.Length > 0)
               {
                  if (long.TryParse(contact, out num))
                  {
                     contact = contact.PadLeft(10, ' ');
                     contact = string.Format("{0}-{1}-{2}", contact.Substring(0, 3), contact.Substring(3, 3), contact.Substring(6, 4));
                  }
               }
            }

            // With Ext 0 the contact is unchanged; with Ext 7 it becomes '800-555-1234 x7'.
            if (!clsReader.IsDBNull(iExtOrdinal))
            {
               extStr = clsReader.GetInt32(iExtOrdinal).ToString();

               if (extStr != "0")
               {
                  contact = contact + " x" + extStr;
               }

            }

            ci.Contact = contact;

            if (!clsReader.IsDBNull(iDescOrdinal))
            {
               ci.Description = clsReader.GetString(iDescOrdinal);
            }

            clsSummary.AdditionalContactInfos.Add(ci);
         }

      }

      /// <summary>
      /// Produces one Individual per row, using the same phone formatting and extension rule as the
      /// profile phone. Unlike the profile helper, it reads the whole set and not just the first
      /// row.
      /// </summary>
      private void FillSummaryFromIndividuals(System.Data.IDataReader clsReader, ClientSummaryBase clsSummary)
      {
         int iProfileIDOrdinal = 0;
         int iNameOrdinal = 0;
         int iPhoneOrdinal = 0;
         int iPhoneExtOrdinal = 0;
         int iEmailOrdinal = 0;
         int iHasComment = 0;
         
         ClientSummaryBase.Individual indInfo = null;

         //Get individual info
         iProfileIDOrdinal = clsReader.GetOrdinal("ProfileID");
         iNameOrdinal = clsReader.GetOrdinal("FullName");
         iPhoneOrdinal = clsReader.GetOrdinal("Phone");
         iPhoneExtOrdinal = clsReader.GetOrdinal("PhoneExt");
         iEmailOrdinal = clsReader.GetOrdinal("Email");
         iHasComment = clsReader.GetOrdinal("CommentLogo");

         while (clsReader.Read())
         {
            indInfo = new ClientSummaryBase.Individual();

            if (!clsReader.IsDBNull(iProfileIDOrdinal))
            {
               indInfo.ProfileID = clsReader.GetInt32(iProfileIDOrdinal);
            }

            if (!clsReader.IsDBNull(iNameOrdinal))
            {
               indInfo.Name = clsReader.GetString(iNameOrdinal);
            }

            //phone number
            string contact = "";
            // Both strings restart empty on each row, so a DBNull phone in one row does not take
            // the number from the row before.
            string extStr = "";
            if (!clsReader.IsDBNull(iPhoneOrdinal))
            {
               contact = clsReader.GetString(iPhoneOrdinal);
               long num;
               if (contact.Length > 0)
               {
                  if (long.TryParse(contact, out num))
                  {
                     contact = contact.PadLeft(10, ' ');
                     contact = string.Format("{0}-{1}-{2}", contact.Substring(0, 3), contact.Substring(3, 3), contact.Substring(6, 4));
                  }
               }
            }

            // A zero extension is dropped; any other value is appended after ' x'.
            if (!clsReader.IsDBNull(iPhoneExtOrdinal))
            {
               extStr = clsReader.GetInt32(iPhoneExtOrdinal).ToString();

               if (extStr != "0")
               {
                  contact = contact + " x" + extStr;
               }

            }
            indInfo.Phone = contact;
            if (!clsReader.IsDBNull(iEmailOrdinal))
            {
               indInfo.Email = clsReader.GetString(iEmailOrdinal);
            }

            if (!clsReader.IsDBNull(iHasComment))
            {
               // Uses the same exact-match marker rule as the claims and policies helpers.
               if (clsReader.GetString(iHasComment) == "CommentLogo")
               {
                  indInfo.HasComment = true;
               }
            }

            clsSummary.Individuals.Add(indInfo);
         }
      }

      #endregion

      /// <summary>
      /// Gets a list of client addresses
      /// </summary>
      /// <param name="profileID"></param>
      /// <returns></returns>
      public List<ContactImportAddress> GetClientAddresses(int profileID)
      {
        
         // Returns the profile's addresses of types 1, 3 and 4 in the order the query yields them,
         // one ContactImportAddress per row.
         CallContext clsContext = new CallContext();

         // The SQL is inline and takes only @ProfileID as a parameter.
         SqlCommand clsSqlCommand = new SqlCommand("select AddressTypeid, addr1, addr2, city, statecode, zipcode from Address where profileid = @ProfileID and AddressTypeID in (1,3,4)");

         SqlParameter clsSqlParam;
     


         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int); 
            clsSqlParam.Value = profileID;

         List<ContactImportAddress> results = new List<ContactImportAddress>();

         

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            int iAddressTypeOrdinal = 0;
            int iAddress1Ordinal = 0;
            int iAddress2Ordinal = 0;
            int iCityOrdinal = 0;
            int iStateOrdinal = 0;
            int iPostalCodeOrdinal = 0;

            iAddressTypeOrdinal = sqlReader.GetOrdinal("AddressTypeid");
            iAddress1Ordinal = sqlReader.GetOrdinal("addr1");
            iAddress2Ordinal = sqlReader.GetOrdinal("addr2");
            iCityOrdinal = sqlReader.GetOrdinal("city");
            iStateOrdinal = sqlReader.GetOrdinal("statecode");
            iPostalCodeOrdinal = sqlReader.GetOrdinal("zipcode");
          

            while (sqlReader.Read())
            {

               ContactImportAddress clsAddress = new ContactImportAddress();
               // Every column goes through the GetDefaultable reader methods instead of explicit
               // IsDBNull checks, so the handling of nulls rests with those methods.
               clsAddress.Type = sqlReader.GetDefaultableInt32(iAddressTypeOrdinal);
               clsAddress.AddressLine1=  sqlReader.GetDefaultableString(iAddress1Ordinal);
               clsAddress.AddressLine2 =  
               sqlReader.GetDefaultableString(iAddress2Ordinal);
               clsAddress.City = sqlReader.GetDefaultableString(iCityOrdinal);
               clsAddress.State = sqlReader.GetDefaultableString(
               iStateOrdinal);
               clsAddress.Zip = sqlReader.GetDefaultableString(
               iPostalCodeOrdinal);

               results.Add(clsAddress);
            }
         }

         return results;


      }


      #region Client 360

      /// <summary>
      /// Gets a list of client id-person pairs related to client.
      /// </summary>
      /// <param name="entityID"></param>
      /// <returns></returns>
      public ClientIndividualList GetClientIndividuals(int entityID, int profileID)
      {

         // Runs sCLN_GetIndividualList with the literal type 'C' and maps every row. Unlike the
         // summary helpers, it reads all columns through the Defaultable methods with no IsDBNull
         // checks.
         ClientIndividualList clsResult = new ClientIndividualList();
         CallContext clsContext = new CallContext();
         SqlCommand clsSqlCommand = new SqlCommand("EXEC sCLN_GetIndividualList @EntityID, @ProfileID, 'C'");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;


         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            int iIDOrdinal = sqlReader.GetOrdinal("ID");
            int iSalutationOrdinal = sqlReader.GetOrdinal("Salutation");
            int iFullNameOrdinal = sqlReader.GetOrdinal("FullName");
            int iTitleOrdinal = sqlReader.GetOrdinal("Title");
            int iRelationOrdinal = sqlReader.GetOrdinal("Relation");
            int iDOBOrdinal = sqlReader.GetOrdinal("DOB");
            int iTaxIDOrdinal = sqlReader.GetOrdinal("TaxID");
            int iLicenseNoOrdinal = sqlReader.GetOrdinal("LicenseNo");
            int iActiveIndOrdinal = sqlReader.GetOrdinal("ActiveInd");

            while (sqlReader.Read())
            {
               ClientIndividual clsClientInd = new ClientIndividual();
               // The ID column fills ProfileID, and FullName fills Name.
               clsClientInd.ProfileID = sqlReader.GetDefaultableInt32(iIDOrdinal);
               clsClientInd.Salutation = sqlReader.GetDefaultableString(iSalutationOrdinal);
               clsClientInd.Name = sqlReader.GetDefaultableString(iFullNameOrdinal);
               clsClientInd.Title = sqlReader.GetDefaultableString(iTitleOrdinal);
               clsClientInd.Relation = sqlReader.GetDefaultableString(iRelationOrdinal);
               clsClientInd.BirthDt = sqlReader.GetDefaultableDateTime(iDOBOrdinal);
               clsClientInd.TaxID = sqlReader.GetDefaultableString(iTaxIDOrdinal);
               clsClientInd.LicenseNo = sqlReader.GetDefaultableString(iLicenseNoOrdinal);
               clsClientInd.IsActive = sqlReader.GetDefaultableBoolean(iActiveIndOrdinal);

               clsResult.Add(clsClientInd);
            }
         }

         return clsResult;

      }

      /// <summary>
      /// Gets a list of policies related to a client.
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="profileID"></param>
      /// <returns></returns>
      public ClientPolicyList GetClientPolicies(int entityID, int profileID)
      {

         // Lists all policies for the profile from sCLN_GetPolicyList. Premium fills
         // FullTermPremium, Company fills CompanyName, and TrnTS fills LastUpdateDt.
         ClientPolicyList clsResult = new ClientPolicyList();
         CallContext clsContext = new CallContext();
         SqlCommand clsSqlCommand = new SqlCommand("EXEC sCLN_GetPolicyList @EntityID, @ProfileID");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;


         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            int iPolicyIDOrdinal = sqlReader.GetOrdinal("PolicyID");
            int iPolTrackingIDOrdinal = sqlReader.GetOrdinal("PolTrackingID");
            int iPolicyNoOrdinal = sqlReader.GetOrdinal("PolicyNo");
            int iStatusOrdinal = sqlReader.GetOrdinal("Status");
            int iLOBCodeOrdinal = sqlReader.GetOrdinal("LOBCode");
            int iEffDtOrdinal = sqlReader.GetOrdinal("EffDt");
            int iExpDtOrdinal = sqlReader.GetOrdinal("ExpDt");
            int iProducerOrdinal = sqlReader.GetOrdinal("Producer");
            int iCSROrdinal = sqlReader.GetOrdinal("CSR");
            int iPremiumOrdinal = sqlReader.GetOrdinal("Premium");
            int iInsuredNameOrdinal = sqlReader.GetOrdinal("InsuredName");
            int iCompanyNameOrdinal = sqlReader.GetOrdinal("Company");
            int iActivityStatusOrdinal = sqlReader.GetOrdinal("ActivityStatus");
            int iTrnTSOrdinal = sqlReader.GetOrdinal("TrnTS");

            while (sqlReader.Read())
            {
               ClientPolicy clsClientPol = new ClientPolicy();
               clsClientPol.PolicyID = sqlReader.GetDefaultableInt32(iPolicyIDOrdinal);
               clsClientPol.PolTrackingID = sqlReader.GetDefaultableInt32(iPolTrackingIDOrdinal);
               clsClientPol.PolicyNo = sqlReader.GetDefaultableString(iPolicyNoOrdinal);
               clsClientPol.Status = sqlReader.GetDefaultableString(iStatusOrdinal);
               clsClientPol.LOBCd = sqlReader.GetDefaultableString(iLOBCodeOrdinal);
               clsClientPol.EffDt = sqlReader.GetDefaultableDateTime(iEffDtOrdinal);
               clsClientPol.ExpDt = sqlReader.GetDefaultableDateTime(iExpDtOrdinal);
               clsClientPol.ProducerName = sqlReader.GetDefaultableString(iProducerOrdinal);
               clsClientPol.CSRName = sqlReader.GetDefaultableString(iCSROrdinal);
               clsClientPol.FullTermPremium = sqlReader.GetDefaultableDecimal(iPremiumOrdinal);
               clsClientPol.InsuredName = sqlReader.GetDefaultableString(iInsuredNameOrdinal);
               clsClientPol.CompanyName = sqlReader.GetDefaultableString(iCompanyNameOrdinal);
               clsClientPol.ActivityStatus = sqlReader.GetDefaultableString(iActivityStatusOrdinal);
               clsClientPol.LastUpdateDt = sqlReader.GetDefaultableDateTime(iTrnTSOrdinal);

               clsResult.Add(clsClientPol);
            }
         }

         return clsResult;

      }

      /// <summary>
      /// Gets a list of client claims.
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="profileID"></param>
      /// <returns></returns>
      public ClientClaimList GetClientClaims(int entityID, int profileID)
      {
         // Lists the client's claims. The three amount columns arrive as formatted text and go
         // through FormattedCurrencyToDecimal, so an amount that does not parse becomes 0 and does
         // not fail the call.
         ClientClaimList clsResult = new ClientClaimList();
         CallContext clsContext = new CallContext();
         SqlCommand clsSqlCommand = new SqlCommand("EXEC sCLN_GetClaimList @EntityID, @ProfileID");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;


         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            int iPolClaimIDOrdinal = sqlReader.GetOrdinal("PolClaimID");
            int iClaimCodeOrdinal = sqlReader.GetOrdinal("ClaimCode");
            int iCoClaimCodeOrdinal = sqlReader.GetOrdinal("CoClaimCode");
            int iClaimStatusOrdinal = sqlReader.GetOrdinal("ClaimStatus");
            int iLossDtOrdinal = sqlReader.GetOrdinal("LossDt");
            int iReportDtOrdinal = sqlReader.GetOrdinal("ReportDt");
            int iPolicyNoOrdinal = sqlReader.GetOrdinal("PolicyNo");
            int iPolicyEffDtOrdinal = sqlReader.GetOrdinal("EffDt");
            int iNAICCodeOrdinal = sqlReader.GetOrdinal("NAICCode");
            int iCauseOfLossOrdinal = sqlReader.GetOrdinal("CauseOfLoss");
            int iCatastropheOrdinal = sqlReader.GetOrdinal("Catastrophe");
            int iLossDescOrdinal = sqlReader.GetOrdinal("LossDesc");
            int iProbableLossAmtOrdinal = sqlReader.GetOrdinal("ProbableLossAmt");
            int iCoReserveAmtOrdinal = sqlReader.GetOrdinal("CoReserveAmt");
            int iTotalPymtAmtOrdinal = sqlReader.GetOrdinal("TotalPymtAmt");
            int iLOBCodeOrdinal = sqlReader.GetOrdinal("LOBCode");
            // Assign_Employee fills ProducerName, and Update_Employee fills
            // LastUpdateEmployeeName.
            int iAssignEmployeeOrdinal = sqlReader.GetOrdinal("Assign_Employee");
            int iUpdateDtOrdinal = sqlReader.GetOrdinal("UpdateDt");
            int iUpdateEmployeeOrdinal = sqlReader.GetOrdinal("Update_Employee");
            int iClientNameOrdinal = sqlReader.GetOrdinal("ClientName");

            while (sqlReader.Read())
            {
               ClientClaim clsClientClaim = new ClientClaim();
               clsClientClaim.ClaimID = sqlReader.GetDefaultableInt32(iPolClaimIDOrdinal);
               clsClientClaim.AgencyClaimCode = sqlReader.GetDefaultableString(iClaimCodeOrdinal);
               clsClientClaim.CompanyClaimCode = sqlReader.GetDefaultableString(iCoClaimCodeOrdinal);
               clsClientClaim.Status = sqlReader.GetDefaultableString(iClaimStatusOrdinal);
               clsClientClaim.LossDt = sqlReader.GetDefaultableDateTime(iLossDtOrdinal);
               clsClientClaim.ReportedDt = sqlReader.GetDefaultableDateTime(iReportDtOrdinal);
               clsClientClaim.PolicyNo = sqlReader.GetDefaultableString(iPolicyNoOrdinal);
               clsClientClaim.PolicyEffDt = sqlReader.GetDefaultableDateTime(iPolicyEffDtOrdinal);
               clsClientClaim.NAICCode = sqlReader.GetDefaultableString(iNAICCodeOrdinal);
               clsClientClaim.CauseOfLoss = sqlReader.GetDefaultableString(iCauseOfLossOrdinal);
               clsClientClaim.Catastrophe = sqlReader.GetDefaultableString(iCatastropheOrdinal);
               clsClientClaim.LossDescription = sqlReader.GetDefaultableString(iLossDescOrdinal);
               // Example: a ProbableLossAmt of '$2,500.00' becomes 2500.00 under a culture whose
               // group separator is a comma.
               clsClientClaim.ProbableLossAmt = FormattedCurrencyToDecimal(sqlReader.GetDefaultableString(iProbableLossAmtOrdinal));
               clsClientClaim.CompanyReserveAmt = FormattedCurrencyToDecimal(sqlReader.GetDefaultableString(iCoReserveAmtOrdinal));
               clsClientClaim.TotalPaymentAmt = FormattedCurrencyToDecimal(sqlReader.GetDefaultableString(iTotalPymtAmtOrdinal));
               clsClientClaim.LOBCd = sqlReader.GetDefaultableString(iLOBCodeOrdinal);
               clsClientClaim.ProducerName = sqlReader.GetDefaultableString(iAssignEmployeeOrdinal);
               clsClientClaim.LastUpdateDt = sqlReader.GetDefaultableDateTime(iUpdateDtOrdinal);
               clsClientClaim.LastUpdateEmployeeName = sqlReader.GetDefaultableString(iUpdateEmployeeOrdinal);
               clsClientClaim.ClientName = sqlReader.GetDefaultableString(iClientNameOrdinal);

               clsResult.Add(clsClientClaim);
            }
         }

         return clsResult;


      }

      /// <summary>
      /// Gets a list of client notes.
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="profileID"></param>
      /// <returns></returns>
      public ClientNoteList GetClientNotes(int entityID, int profileID)
      {

         // sNOTE_GetNotesListByType receives the profile id as @OwnID.
         ClientNoteList clsResult = new ClientNoteList();
         CallContext clsContext = new CallContext();
         SqlCommand clsSqlCommand = new SqlCommand("EXEC sNOTE_GetNotesListByType @EntityID, @OwnID");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@OwnID", SqlDbType.Int);
         clsSqlParam.Value = profileID;


         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            int iNoteIDOrdinal = sqlReader.GetOrdinal("NoteID");
            int iNoteTitleOrdinal = sqlReader.GetOrdinal("NoteTitle");
            int iRefTypeOrdinal = sqlReader.GetOrdinal("RefType");
            int iNoteLinkOrdinal = sqlReader.GetOrdinal("NoteLink");
            int iAddTSOrdinal = sqlReader.GetOrdinal("AddedTs");
            int iLastUpdatedOrdinal = sqlReader.GetOrdinal("LastUpdated");
            int iUpdatedByOrdinal = sqlReader.GetOrdinal("UpdatedBy");

            while (sqlReader.Read())
            {
               ClientNote clsClientNote = new ClientNote();
               clsClientNote.NoteID = sqlReader.GetDefaultableInt32(iNoteIDOrdinal);
               clsClientNote.NoteTitle = sqlReader.GetDefaultableString(iNoteTitleOrdinal);
               clsClientNote.RefType = sqlReader.GetDefaultableString(iRefTypeOrdinal);
               clsClientNote.NoteLink = sqlReader.GetDefaultableString(iNoteLinkOrdinal);
               // AddedTs fills AddDt, and LastUpdated fills LastUpdateDt.
               clsClientNote.AddDt = sqlReader.GetDefaultableDateTime(iAddTSOrdinal);
               clsClientNote.LastUpdateDt = sqlReader.GetDefaultableDateTime(iLastUpdatedOrdinal);
               clsClientNote.LastUpdateEmployeeName = sqlReader.GetDefaultableString(iUpdatedByOrdinal);

               clsResult.Add(clsClientNote);
            }
         }

         return clsResult;

      }

      /// <summary>
      /// Gets a list of client documents.
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="profileID"></param>
      /// <returns></returns>
      public ClientDocumentList GetClientDocuments(int entityID, int profileID)
      {

         ClientDocumentList clsResult = new ClientDocumentList();
         CallContext clsContext = new CallContext();
         // The type 'C', both date literals and the trailing 1 are fixed in the command text, so
         // only the entity and profile vary between calls. The profile goes in as @RefID.
         SqlCommand clsSqlCommand = new SqlCommand("EXEC sCLN_GetDocumentList @EntityID, 'C', @RefID, '1899-12-30', '2099-12-31', 1");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@RefID", SqlDbType.Int);
         clsSqlParam.Value = profileID;


         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            // TFDocumentID fills DocumentID, and DocLink fills DocumentLink.
            int iDocumentIDOrdinal = sqlReader.GetOrdinal("TFDocumentID");
            int iDescriptionOrdinal = sqlReader.GetOrdinal("Description");
            int iFileNameOrdinal = sqlReader.GetOrdinal("FileName");
            int iDocLinkOrdinal = sqlReader.GetOrdinal("DocLink");
            int iLastUpdatedOrdinal = sqlReader.GetOrdinal("LastUpdated");

            while (sqlReader.Read())
            {
               ClientDocument clsClientDoc = new ClientDocument();

               clsClientDoc.DocumentID = sqlReader.GetDefaultableInt32(iDocumentIDOrdinal);
               clsClientDoc.Description = sqlReader.GetDefaultableString(iDescriptionOrdinal);
               clsClientDoc.FileName = sqlReader.GetDefaultableString(iFileNameOrdinal);
               clsClientDoc.DocumentLink = sqlReader.GetDefaultableString(iDocLinkOrdinal);
               clsClientDoc.LastUpdateDt = sqlReader.GetDefaultableDateTime(iLastUpdatedOrdinal);

               clsResult.Add(clsClientDoc);
            }
         }

         return clsResult;

      }

      /// <summary>
      ///  Gets a list comments.
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="profileID"></param>
      /// <returns></returns>
      public ClientCommentList GetClientComments(int entityID, int profileID)
      {

         ClientCommentList clsResult = new ClientCommentList();
         CallContext clsContext = new CallContext();
         SqlCommand clsSqlCommand = new SqlCommand("EXEC sCLN_GetCommentList @EntityID, @ProfileID, 'C'");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            int iProfile = sqlReader.GetOrdinal("ProfileID");
            int iItem = sqlReader.GetOrdinal("Item");
            int iLevel = sqlReader.GetOrdinal("Level");
            int iComments = sqlReader.GetOrdinal("Comments");

            while (sqlReader.Read())
            {
               ClientComment clsClientComment = new ClientComment();
               // ProfileID is kept only to build CommentKey. A Level of 'P' with ProfileID 42
               // gives the key 'P:42', so comments at different levels or on different profiles
               // get distinct keys.
               int iProfileID= sqlReader.GetDefaultableInt32(iProfile);
               clsClientComment.Item = sqlReader.GetDefaultableString(iItem);
               clsClientComment.Level = sqlReader.GetDefaultableString(iLevel);
               clsClientComment.Comments = sqlReader.GetDefaultableString(iComments);
               clsClientComment.CommentKey = clsClientComment.Level + ":" + iProfileID.ToString();       
               clsResult.Add(clsClientComment);
            }
         }

         return clsResult;

      }

      /// <summary>
      /// Gets a list of unique data on the client.
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="profileID"></param>
      /// <returns></returns>
      public ClientUniqueDatumList GetClientUniqueData(int entityID, int profileID)
      {

         ClientUniqueDatumList clsResult = new ClientUniqueDatumList();
         CallContext clsContext = new CallContext();
         // Each row is one group, field and value triple; DataValue fills Value.
         SqlCommand clsSqlCommand = new SqlCommand("EXEC sCLN_GetUniqueDataList @EntityID, @ProfileID");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;


         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            int iUniqueDataIDOrdinal = sqlReader.GetOrdinal("UniqueDataID");
            int iGroupNameOrdinal = sqlReader.GetOrdinal("GroupName");
            int iFieldNameOrdinal = sqlReader.GetOrdinal("FieldName");
            int iDataValueOrdinal = sqlReader.GetOrdinal("DataValue");

            while (sqlReader.Read())
            {
               ClientUniqueDatum clsClientUD = new ClientUniqueDatum();
               clsClientUD.UniqueDataID = sqlReader.GetDefaultableInt32(iUniqueDataIDOrdinal);
               clsClientUD.GroupName = sqlReader.GetDefaultableString(iGroupNameOrdinal);
               clsClientUD.FieldName = sqlReader.GetDefaultableString(iFieldNameOrdinal);
               clsClientUD.Value = sqlReader.GetDefaultableString(iDataValueOrdinal);

               clsResult.Add(clsClientUD);
            }
         }

         return clsResult;

      }

      /// <summary>
      /// Gets a list of certificates for the client.
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="profileID"></param>
      /// <returns></returns>
      public ClientCertificateList GetClientCertificates(int entityID, int profileID)
      {

         ClientCertificateList clsResult = new ClientCertificateList();
         CallContext clsContext = new CallContext();
         // sCERT_GetCertificates is called with the profile id as its one argument.
         SqlCommand clsSqlCommand = new SqlCommand("EXEC sCERT_GetCertificates @ProfileID");
         SqlParameter clsSqlParam;

         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;


         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            int iCertOrdinal = sqlReader.GetOrdinal("CertificateID");
            int iFormOrdinal = sqlReader.GetOrdinal("FormName");
            int iHolderOrdinal = sqlReader.GetOrdinal("CertHolderName");
            int iHolderAddressOrdinal = sqlReader.GetOrdinal("CertHolderDisplayAddress");
            // Policies is a single text column and is kept whole in PolicyNoList, not split into
            // separate numbers.
            int iPolicyNoOrdinal = sqlReader.GetOrdinal("Policies");
            int iOpLoc = sqlReader.GetOrdinal("DescriptionOfOperation");
            int iIssueDt = sqlReader.GetOrdinal("IssueDate");
            int iCancelDys = sqlReader.GetOrdinal("CancellationDays");
            int iAdditionalInsuredOrdinal = sqlReader.GetOrdinal("AdditionalInsured");
            int iDescOrdinal = sqlReader.GetOrdinal("Description");
            int iDtAdded = sqlReader.GetOrdinal("DateAdded");
            int iAddedBy = sqlReader.GetOrdinal("AddedBy");



            while (sqlReader.Read())
            {
               ClientCertificate clsCert = new ClientCertificate();
               clsCert.CertificateID = sqlReader.GetDefaultableInt32(iCertOrdinal);
               clsCert.FormName = sqlReader.GetDefaultableString(iFormOrdinal);
               clsCert.CertHolderName = sqlReader.GetDefaultableString(iHolderOrdinal);
               clsCert.CertHolderAddress = sqlReader.GetDefaultableString(iHolderAddressOrdinal);
               clsCert.PolicyNoList = sqlReader.GetDefaultableString(iPolicyNoOrdinal);
               clsCert.OperationsDescription = sqlReader.GetDefaultableString(iOpLoc);
               clsCert.IssueDt = sqlReader.GetDefaultableDateTime(iIssueDt);
               // CancellationDays is read as an integer, and AdditionalInsured becomes the
               // HasAdditionalInsured flag.
               clsCert.CancellationDays = sqlReader.GetDefaultableInt32(iCancelDys);
               clsCert.HasAdditionalInsured = sqlReader.GetDefaultableBoolean(iAdditionalInsuredOrdinal);
               clsCert.Description = sqlReader.GetDefaultableString(iDescOrdinal);
               clsCert.AddDt = sqlReader.GetDefaultableDateTime(iDtAdded);
               clsCert.AddEmployeeName = sqlReader.GetDefaultableString(iAddedBy);

               clsResult.Add(clsCert);
            }
         }

         return clsResult;

      }

      private decimal FormattedCurrencyToDecimal(string formatted)
      {
         // Removes every dollar sign, then parses the rest with decimal.TryParse under the current
         // culture; a failed parse leaves the result at 0. With a comma group separator,
         // '$1,250.00' becomes 1250.00, while 'N/A' becomes 0.
         string deformatted = formatted.Replace("$", "");
         decimal result = 0;
         decimal.TryParse(deformatted, out result);
         return result;

      }

      #region Client Dataflow Summary Helpers

      /// <summary>
      /// Populate documents in the document tree
      /// </summary>
      /// <param name="clsReader"></param>
      /// <param name="clsSummary"></param>
      /// <remarks>Internal to client 360</remarks>
      private void FillSummaryFromDocTree(System.Data.IDataReader clsReader, ClientSummaryWithDocTree clsSummary)
      {
         // Reads the doc-tree set into DocTree. Ordinals are resolved before the first Read.
         int iDocID = clsReader.GetOrdinal("TFDocumentID");
         int iOwnerID = clsReader.GetOrdinal("OwnerID");
         int iDocTypeID = clsReader.GetOrdinal("DocType");
         int iRefID = clsReader.GetOrdinal("RefID");
         int iFolderID = clsReader.GetOrdinal("TFFolderID");
         int iGroupID = clsReader.GetOrdinal("TFGroupID");
         int iGroupName = clsReader.GetOrdinal("GroupName");
         int iFileInd = clsReader.GetOrdinal("TFileIndex");
         int iFileName = clsReader.GetOrdinal("Filename");
         int iDesc = clsReader.GetOrdinal("DocDesc");
         
         while (clsReader.Read())
         {
            ClientSummaryWithDocTree.DocTreeItem dti = new ClientSummaryWithDocTree.DocTreeItem();
            // TFDocumentID, OwnerID, DocType and TFFolderID are read without null handling, so
            // they must be present in every row; the other columns use the Defaultable readers.
            dti.TFDocumentID = clsReader.GetInt32(iDocID);
            dti.OwnerID = clsReader.GetInt32(iOwnerID);
            // DocTypeID keeps only the first character of DocType; an empty DocType string throws
            // IndexOutOfRangeException.
            dti.DocTypeID = clsReader.GetString(iDocTypeID)[0];
            dti.RefID = clsReader.GetDefaultableInt32(iRefID);
            dti.TFFolderID = clsReader.GetInt32(iFolderID);
            dti.TFGroupID = clsReader.GetDefaultableInt32(iGroupID);
            dti.TFGroupName = clsReader.GetDefaultableString(iGroupName);
            dti.TFileIndex = clsReader.GetDefaultableInt32(iFileInd);
            dti.Filename = clsReader.GetDefaultableString(iFileName);
            dti.Description = clsReader.GetDefaultableString(iDesc);
            // Items whose group id is 0 or below are read but not added, so DocTree holds only
            // grouped documents, in reader order.
            if (dti.TFGroupID > 0) clsSummary.DocTree.Add(dti);
         }

      }

      public ClientSummaryWithDocTree GetClientSummaryWithDocTree(int entityID, int profileID)
      {
         // Builds a ClientSummaryWithDocTree from two procedure calls: sPLUGIN_GetClient for the
         // profile, claims, policies and individuals, then sDoC_GetDocTree for the document tree.
         string sql = "EXEC sPLUGIN_GetClient @EntityID, @ProfileID, @EmployeeID";
         
         ClientSummaryWithDocTree summary = null;

         CallContext clsContext = null;
         SqlCommand clsSqlCommand = null;
         SqlParameter clsSqlParam = null;


         summary = new ClientSummaryWithDocTree();
         clsContext = new CallContext();
         clsSqlCommand = new SqlCommand(sql);

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@EmployeeID", SqlDbType.Int);
         clsSqlParam.Value = clsContext.EmployeeId;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            // Sets are consumed by position: set 1 is the profile, sets 2 and 3 are skipped, set 4
            // is claims, set 5 is policies, set 6 is skipped and set 7 is individuals. Any change
            // in the procedure's set order must be matched by these NextResult calls. The returned
            // bool is ignored, so an empty profile set still lets the later sets be read.
            FillBaseSummaryFromProfile(sqlReader, summary);
            // Skips the rest of the profile set, since only its first row is read.
            sqlReader.NextResult();
            sqlReader.NextResult();
            sqlReader.NextResult();
            // Claims come from the fourth set, after the two skipped ones.
            FillSummaryFromClaims(sqlReader, summary);
            sqlReader.NextResult();
            FillSummaryFromPolicies(sqlReader, summary);
            sqlReader.NextResult();
            sqlReader.NextResult();
            // Individuals come from the seventh set, after one more skipped set.
            FillSummaryFromIndividuals(sqlReader, summary);
            sqlReader.NextResult();
         }

         // The second query runs only after the first reader is disposed, with a fresh CallContext
         // and command; only the profile id is passed.
         sql = "EXEC sDoC_GetDocTree @ProfileID";
         clsContext = new CallContext();
         clsSqlCommand = new SqlCommand(sql);

         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;
                     
         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            // Doc-tree items are added to the same summary object that the first query filled.
            FillSummaryFromDocTree(sqlReader, summary);
         }

         return summary;
      }

      public ProspectSummary GetProspectSummaryWithTree(int entityID, int profileID)
      {
         // Reads the three result sets of sPLUGIN_GetProspect into one ProspectSummary.
         string sql = "EXEC sPLUGIN_GetProspect @EntityID, @ProfileID, @EmployeeID";

         ProspectSummary summary = null;

         CallContext clsContext = null;
         SqlCommand clsSqlCommand = null;
         SqlParameter clsSqlParam = null;


         summary = new ProspectSummary();
         clsContext = new CallContext();
         clsSqlCommand = new SqlCommand(sql);

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@EmployeeID", SqlDbType.Int);
         clsSqlParam.Value = clsContext.EmployeeId;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            // The set order is profile, submissions, individuals; each NextResult moves to the set
            // the next helper expects. The profile helper's bool result is ignored.
            FillBaseSummaryFromProspectProfile(sqlReader, summary);
            sqlReader.NextResult();
            FillSummaryFromProspectSubmissions(sqlReader, summary);
            sqlReader.NextResult();
            FillSummaryFromProspectIndividuals(sqlReader, summary);
            sqlReader.NextResult();
         }

         return summary;
      }

      #endregion

      #region Prospect Summary Helpers

      /// <summary>
      /// Populate prospect profile related properties of the prospect summary
      /// </summary>
      /// <param name="clsReader"></param>
      /// <param name="clsSummary"></param>
      private bool FillBaseSummaryFromProspectProfile(System.Data.IDataReader clsReader, ProspectSummaryBase clsSummary)
      {
         int iOrdinal = 0;
         bool bResult = false;

         // Like the client version, this reads only the first row, adds ProspectType, and returns
         // whether a row existed.
         bResult = clsReader.Read();

         if (bResult)
         {
            iOrdinal = clsReader.GetOrdinal("ProfileID");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.ProfileID = clsReader.GetInt32(iOrdinal);
            }

            iOrdinal = clsReader.GetOrdinal("FullName");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.Name = clsReader.GetString(iOrdinal);
            }
           
            // ProspectType is optional and stays unset on DBNull, like ProfileID and FullName
            // above it.
            iOrdinal = clsReader.GetOrdinal("ProspectType");
            if (!clsReader.IsDBNull(iOrdinal))
            {
               clsSummary.ProspectType = clsReader.GetString(iOrdinal);
            }

         }

         return bResult;

      }

      /// <summary>
      /// Populate submissions in the prospect summary
      /// </summary>
      /// <param name="clsReader"></param>
      /// <param name="clsSummary"></param>
      private void FillSummaryFromProspectSubmissions(System.Data.IDataReader clsReader, ProspectSummaryBase clsSummary)
      {
         int iPolicyIDOrdinal = 0;
         int iPolicyNoOrdinal = 0;
         int iStatusOrdinal = 0;
         int iEffDtOrdinal = 0;
         int iLOBCodeOrdinal = 0;
         int iProducerOrdinal = 0;
         int iCSROrdinal = 0;
         int iCompanyLogoOrdinal = 0;
         int iHasComment = 0;
         int iSubmissionID = 0;

         ProspectSummaryBase.Submission submission = null;

         // The line-of-business column is LOBCd here, whereas the client policy set uses LOBCode;
         // each name must match its own procedure's output.
         iPolicyIDOrdinal = clsReader.GetOrdinal("PolicyID");
         iPolicyNoOrdinal = clsReader.GetOrdinal("PolicyNo");
         iStatusOrdinal = clsReader.GetOrdinal("Status");
         iEffDtOrdinal = clsReader.GetOrdinal("EffDt");
         iLOBCodeOrdinal = clsReader.GetOrdinal("LOBCd");
         iProducerOrdinal = clsReader.GetOrdinal("Producer");
         iCSROrdinal = clsReader.GetOrdinal("CSR");
         iCompanyLogoOrdinal = clsReader.GetOrdinal("CompanyLogo");
         iHasComment = clsReader.GetOrdinal("CommentLogo");
         iSubmissionID = clsReader.GetOrdinal("SubmissionID");

         // Each row becomes one Submission appended to Submissions in reader order, with every
         // column optional.
         while (clsReader.Read())
         {
            submission = new ProspectSummaryBase.Submission();


            if (!clsReader.IsDBNull(iPolicyIDOrdinal))
            {
               submission.PolicyID = clsReader.GetInt32(iPolicyIDOrdinal);
            }

            if (!clsReader.IsDBNull(iPolicyNoOrdinal))
            {
               submission.PolicyNo = clsReader.GetString(iPolicyNoOrdinal);
            }

            if (!clsReader.IsDBNull(iStatusOrdinal))
            {
               submission.Status = clsReader.GetString(iStatusOrdinal);
            }

            if (!clsReader.IsDBNull(iEffDtOrdinal))
            {
               submission.EffDt = clsReader.GetDateTime(iEffDtOrdinal);
            }

            if (!clsReader.IsDBNull(iLOBCodeOrdinal))
            {
               submission.LOBCd = clsReader.GetString(iLOBCodeOrdinal);
            }

            if (!clsReader.IsDBNull(iProducerOrdinal))
            {
               submission.ProducerName = clsReader.GetString(iProducerOrdinal);
            }

            if (!clsReader.IsDBNull(iCSROrdinal))
            {
               submission.CSRName = clsReader.GetString(iCSROrdinal);
            }

            if (!clsReader.IsDBNull(iCompanyLogoOrdinal))
            {
               submission.CompanyLogo = clsReader.GetString(iCompanyLogoOrdinal);
            }

            if (!clsReader.IsDBNull(iHasComment))
            {
               // Uses the same exact-match CommentLogo rule as the client helpers.
               if (clsReader.GetString(iHasComment) == "CommentLogo")
               {
                  submission.HasComment = true;
               }
            }
            // SubmissionID is a separate column from PolicyID, and both can be set on one
            // submission.
            if (!clsReader.IsDBNull(iSubmissionID))
            {
               submission.SubmissionID = clsReader.GetInt32(iSubmissionID);
            }

            clsSummary.Submissions.Add(submission);
         }

      }

      /// <summary>
      /// Populate individuals in the prospect summary
      /// </summary>
      /// <param name="clsReader"></param>
      /// <param name="clsSummary"></param>
      private void FillSummaryFromProspectIndividuals(System.Data.IDataReader clsReader, ProspectSummaryBase clsSummary)
      {
         // Uses the same mapping as the client individuals, with no phone extension column;
         // ProspectProfileID additionally fills ProspectID.
         int iProfileIDOrdinal = 0;
         int iNameOrdinal = 0;
         int iPhoneOrdinal = 0;
         int iEmailOrdinal = 0;
         int iHasComment = 0;
         int iProspectProfileID = 0;


         ProspectSummaryBase.Individual indInfo = null;

         //Get individual info
         iProfileIDOrdinal = clsReader.GetOrdinal("ProfileID");
         iNameOrdinal = clsReader.GetOrdinal("FullName");
         iPhoneOrdinal = clsReader.GetOrdinal("Phone");
         iEmailOrdinal = clsReader.GetOrdinal("Email");
         iHasComment = clsReader.GetOrdinal("CommentLogo");
         iProspectProfileID = clsReader.GetOrdinal("ProspectProfileID");

         while (clsReader.Read())
         {
            indInfo = new ProspectSummaryBase.Individual();

            if (!clsReader.IsDBNull(iProfileIDOrdinal))
            {
               indInfo.ProfileID = clsReader.GetInt32(iProfileIDOrdinal);
            }

            if (!clsReader.IsDBNull(iNameOrdinal))
            {
               indInfo.Name = clsReader.GetString(iNameOrdinal);
            }

            //phone number
            string contact = "";
            
            // The phone is formatted with the ten-character pad and 3-3-4 split only when it
            // parses as a number, and no extension is appended.
            if (!clsReader.IsDBNull(iPhoneOrdinal))
            {
               contact = clsReader.GetString(iPhoneOrdinal);
               long num;
               if (contact.Length > 0)
               {
                  if (long.TryParse(contact, out num))
                  {
                     contact = contact.PadLeft(10, ' ');
                     contact = string.Format("{0}-{1}-{2}", contact.Substring(0, 3), contact.Substring(3, 3), contact.Substring(6, 4));
                  }
               }
            }
            indInfo.Phone = contact;
            if (!clsReader.IsDBNull(iEmailOrdinal))
            {
               indInfo.Email = clsReader.GetString(iEmailOrdinal);
            }

            if (!clsReader.IsDBNull(iHasComment))
            {
               if (clsReader.GetString(iHasComment) == "CommentLogo")
               {
                  indInfo.HasComment = true;
               }
            }
            // ProspectID stays unset when ProspectProfileID is DBNull.
            if (!clsReader.IsDBNull(iProspectProfileID))
            {
               indInfo.ProspectID = clsReader.GetInt32(iProspectProfileID);
            }

            clsSummary.Individuals.Add(indInfo);
         }
      }

      #endregion

   






      #region Client Associated Email Addresses
      /// <summary>
      /// Gets a list of associated client addresses and the type of people they are associated with.
      /// </summary>
      /// <param name="entityID"></param>
      /// <param name="profileID"></param>
      /// <returns></returns>
      public ClientAssociatedEmailList GetAssociatedEmailAddresses(int entityID, int profileID)
      {
         // Runs sCLN_GetEmailByType with the literal type 'Client' and returns one entry per row.
         // The Type column fills AddressType.
         ClientAssociatedEmailList clsResult = new ClientAssociatedEmailList();
          
         string sql = "EXEC sCLN_GetEmailByType @EntityID, 'Client', @ProfileID";

         ClientSummaryWithDocTree summary = null;

         CallContext clsContext = null;
         SqlCommand clsSqlCommand = null;
         SqlParameter clsSqlParam = null;


         summary = new ClientSummaryWithDocTree();
         clsContext = new CallContext();
         clsSqlCommand = new SqlCommand(sql);

         clsSqlParam = clsSqlCommand.Parameters.Add("@EntityID", SqlDbType.Int);
         clsSqlParam.Value = entityID;
         clsSqlParam = clsSqlCommand.Parameters.Add("@ProfileID", SqlDbType.Int);
         clsSqlParam.Value = profileID;

         using (System.Data.IDataReader sqlReader = clsContext.Agency.DatabaseProxy.ExecuteReader(clsSqlCommand))
         {
            int MemberTypeOrdinal = sqlReader.GetOrdinal("Type");
            int iNameOrdinal = sqlReader.GetOrdinal("Name");
            int iEmailOrdinal = sqlReader.GetOrdinal("Email");

            while (sqlReader.Read())
            {
               ClientAssociatedEmail clsClientEmailAssoc = new ClientAssociatedEmail();
               
               // Each entry keeps the person's name, the kind of member and the address exactly as
               // returned.
               clsClientEmailAssoc.Name = sqlReader.GetDefaultableString(iNameOrdinal);
               clsClientEmailAssoc.AddressType = sqlReader.GetDefaultableString(MemberTypeOrdinal);
               clsClientEmailAssoc.Email = sqlReader.GetDefaultableString(iEmailOrdinal);

               clsResult.Add(clsClientEmailAssoc);
            }
         }

         return clsResult;

      }
      #endregion

      #endregion


      #region Create Client

      public bool CreateNewClient(PxeServices.PxeSystem.Profile newClientProfile)

      {

         // Creates a client with up to three writes: the profile row, which returns the new id;
         // the client row, linked to the looked-up branch, division and department ids; and, when
         // an e-mail is given, one rolodex entry. Each later step depends on the id from the
         // first. Nothing here catches exceptions, so a failure propagates, and a normal return
         // yields true.
         string strSQL = "";

         bool blnFailCheck = true;

         // A DOB whose default string form equals this text is treated as no date, and the command
         // passes NULL in the DOB position instead of @DOB. The same test is repeated when
         // parameters are added, and the two must agree, because a @DOB placeholder with no
         // matching parameter fails at execution.
         if (newClientProfile.DOB.ToString() == "1/1/1753 12:00:00 AM")

            strSQL = "EXECUTE sCLN_ProfProfileInsert @EntityID, @ProfileStatusID, @ActiveInd, NULL, NULL, @Code, NULL, @FName, NULL, @LName, @Salutation, @CompanyName, @SortName, @Title, NULL, @TaxID, @SSN, NULL, NULL, NULL, NULL, NULL, NULL, @ProfileIDOUT OUTPUT, @EmployeeID";

         else

            strSQL = "EXECUTE sCLN_ProfProfileInsert @EntityID, @ProfileStatusID, @ActiveInd, NULL, NULL, @Code, NULL, @FName, NULL, @LName, @Salutation, @CompanyName, @SortName, @Title, @DOB, @TaxID, @SSN, NULL, NULL, NULL, NULL, NULL, NULL, @ProfileIDOUT OUTPUT, @EmployeeID";



         PxeServices.CallContext clsContext = new PxeServices.CallContext();

         SqlCommand cmd = new SqlCommand(strSQL);

         int profileID;

         SqlParameter clsParam;



         // EntityID, ProfileStatusID and ActiveInd are passed straight from the incoming profile.
         clsParam = cmd.Parameters.Add("@EntityID", SqlDbType.Int);

         clsParam.Value = newClientProfile.EntityID;



         clsParam = cmd.Parameters.Add("@ProfileStatusID", SqlDbType.Int);

         clsParam.Value = newClientProfile.ProfileStatusID;



         clsParam = cmd.Parameters.Add("@ActiveInd", SqlDbType.Bit);

         clsParam.Value = newClientProfile.ActiveInd;



         // Each text parameter is sized to its value's length. A null Code, FName, LName,
         // Salutation, CompanyName, SortName, Title, TaxID or SSN therefore throws
         // NullReferenceException before anything is written.
         clsParam = cmd.Parameters.Add("@Code", SqlDbType.VarChar, newClientProfile.Code.Length);

         clsParam.Value = newClientProfile.Code;



         clsParam = cmd.Parameters.Add("@FName", SqlDbType.VarChar, newClientProfile.FName.Length);

         clsParam.Value = newClientProfile.FName;



         clsParam = cmd.Parameters.Add("@LName", SqlDbType.VarChar, newClientProfile.LName.Length);

         clsParam.Value = newClientProfile.LName;



         clsParam = cmd.Parameters.Add("@Salutation", SqlDbType.VarChar, newClientProfile.Salutation.Length);

         clsParam.Value = newClientProfile.Salutation;



         clsParam = cmd.Parameters.Add("@CompanyName", SqlDbType.VarChar, newClientProfile.CompanyName.Length);

         clsParam.Value = newClientProfile.CompanyName;



         clsParam = cmd.Parameters.Add("@SortName", SqlDbType.VarChar, newClientProfile.SortName.Length);

         clsParam.Value = newClientProfile.SortName;



         clsParam = cmd.Parameters.Add("@Title", SqlDbType.VarChar, newClientProfile.Title.Length);

         clsParam.Value = newClientProfile.Title;



         // Must mirror the test that chose the SQL text above, so @DOB is added exactly when the
         // command refers to it.
         if (newClientProfile.DOB.ToString() != "1/1/1753 12:00:00 AM")

         {

            clsParam = cmd.Parameters.Add("@DOB", SqlDbType.DateTime);

            clsParam.Value = newClientProfile.DOB;

         }



         clsParam = cmd.Parameters.Add("@TaxID", SqlDbType.VarChar, newClientProfile.TaxID.Length);

         clsParam.Value = newClientProfile.TaxID;



         clsParam = cmd.Parameters.Add("@SSN", SqlDbType.VarChar, newClientProfile.SSN.Length);

         clsParam.Value = newClientProfile.SSN;



         // The creating employee comes from the call context, not from the profile object.
         clsParam = cmd.Parameters.Add("@EmployeeID", SqlDbType.Int);

         clsParam.Value = clsContext.EmployeeId;



         // The new profile id comes back through this output parameter, which has no value until
         // ExecuteNonQuery returns.
         System.Data.SqlClient.SqlParameter p = new System.Data.SqlClient.SqlParameter();

         p.ParameterName = "@ProfileIDOUT";

         p.Direction = ParameterDirection.Output;

         p.DbType = DbType.Int32;

         cmd.Parameters.Add(p);



         clsContext.Agency.DatabaseProxy.ExecuteNonQuery(cmd);



         // Read after execution. If the procedure leaves the output DBNull, Convert.ToInt32 throws
         // InvalidCastException after the profile insert has already run.
         profileID = Convert.ToInt32(cmd.Parameters["@ProfileIDOUT"].Value);


         // These are fallback ids, used when a lookup below finds no matching row.
         int iActBranchID = 1;

         int iActDivID = 1;

         int iActDeptID = 1;

         //Retrieve these enumerations based on their type name in case it has been changed between releases
         SqlCommand actBranch; string actBranchQueryString = "SELECT ActBranchID FROM dbo.ActBranch WHERE Code = 'NOBRN' AND Branch = 'No Branch'";
         actBranch = new SqlCommand(actBranchQueryString);

        // The branch is found by both code and name, and only the first row read is used; if no
        // row matches, iActBranchID keeps its fallback of 1.
        using (IDataReader actBranchDataReader = clsContext.Agency.DatabaseProxy.ExecuteReader(actBranchQueryString))
        {
           int actBranchOrdinal = actBranchDataReader.GetOrdinal("ActBranchID");
           if (actBranchDataReader.Read())
           {
              iActBranchID = actBranchDataReader.GetInt32(actBranchOrdinal);
           }
        }

         SqlCommand actDivision; string actDivisionQueryString = "SELECT ActDivisionID FROM dbo.ActDivision WHERE Code = 'NODIV' AND Division = 'No Division'";
         actDivision = new SqlCommand(actDivisionQueryString);

         // The division is looked up the same way, by code and name with a fallback of 1.
         using (IDataReader actDivisionDataReader = clsContext.Agency.DatabaseProxy.ExecuteReader(actDivisionQueryString))
         {
            int actDivisionOrdinal = actDivisionDataReader.GetOrdinal("ActDivisionID");
            if (actDivisionDataReader.Read())
            {
               iActDivID = actDivisionDataReader.GetInt32(actDivisionOrdinal);
            }
         }

         SqlCommand actDepartment; string actDepartmentQueryString = "SELECT ActDepartmentID FROM dbo.ActDepartment WHERE Code = 'NODEP' AND Department = 'No Department'";
         actDepartment = new SqlCommand(actDepartmentQueryString);

         // The department is looked up the same way, by code and name with a fallback of 1.
         using (IDataReader actDepartmentDataReader = clsContext.Agency.DatabaseProxy.ExecuteReader(actDepartmentQueryString))
         {
            int actDepartmentOrdinal = actDepartmentDataReader.GetOrdinal("ActDepartmentID");
            if (actDepartmentDataReader.Read())
            {
               iActDeptID = actDepartmentDataReader.GetInt32(actDepartmentOrdinal);
            }
         }


         // The literal 1, 1, NULL, NULL arguments are the same on every call; the client row ties
         // the new profile id to the profile type and the three looked-up ids.
         strSQL = "EXECUTE sCLN_ProfClientInsert @ProfileID, @ProfileTypeID, 1, 1, NULL, NULL, @ActBranchID, @ActDivisionID, @ActDepartmentID, @EmployeeID, @EntityID";



         cmd = new SqlCommand(strSQL);



         clsParam = cmd.Parameters.Add("@ProfileID", SqlDbType.Int);

         clsParam.Value = profileID;



         clsParam = cmd.Parameters.Add("@ProfileTypeID", SqlDbType.Int);

         clsParam.Value = newClientProfile.ProfileTypeID;



         clsParam = cmd.Parameters.Add("@EmployeeID", SqlDbType.Int);

         clsParam.Value = clsContext.EmployeeId;



         clsParam = cmd.Parameters.Add("@EntityID", SqlDbType.Int);

         clsParam.Value = newClientProfile.EntityID;
      
         clsParam = cmd.Parameters.Add("@ActBranchID", SqlDbType.Int);

         clsParam.Value = iActBranchID;



         clsParam = cmd.Parameters.Add("@ActDivisionID", SqlDbType.Int);

         clsParam.Value = iActDivID;



         clsParam = cmd.Parameters.Add("@ActDepartmentID", SqlDbType.Int);

         clsParam.Value = iActDeptID;



         // The second write runs only after the profile id was read back successfully.
         clsContext.Agency.DatabaseProxy.ExecuteNonQuery(cmd);



         // Email must be non-null, because Length is read here after both inserts have run; a
         // zero-length e-mail skips the rolodex insert entirely.
         if (newClientProfile.Email.Length > 0)
         {

            // This is the fallback type id, kept if the lookup below finds no row described as
            // 'Email'.
            int iEmailTypeID = 1;
            //Retrieve the enumeration of Email based on type name in case it has been changed between versions.
            SqlCommand emailEnum; string getEnumString = "SELECT TOP 1 RollodexMethodTypeID FROM dbo.RollodexMethodType WHERE Description = 'Email'";
            emailEnum = new SqlCommand(getEnumString);

            using (IDataReader emailEnumReader = clsContext.Agency.DatabaseProxy.ExecuteReader(emailEnum))
            {
               int enumOrdinal = emailEnumReader.GetOrdinal("RollodexMethodTypeID");
               // TOP 1 limits the query to one row, which the loop keeps. GetByte needs the type
               // column to be a single-byte integer.
               while (emailEnumReader.Read())
               {
                  iEmailTypeID = emailEnumReader.GetByte(enumOrdinal);
               }
            }

             // Inserts the e-mail as one rolodex entry for the new profile, using the type id
             // resolved just above.
             strSQL = "EXECUTE sCLN_ProfRollodexInsert @ProfileID, @RollodexMethodTypeID, @Value, NULL, @Description, @EmployeeID, @AllowAutoAdd, @DistMethodInd, @OptOut";



            cmd = new SqlCommand(strSQL);



            clsParam = cmd.Parameters.Add("@ProfileID", SqlDbType.Int);

            clsParam.Value = profileID;



            clsParam = cmd.Parameters.Add("@RollodexMethodTypeID", SqlDbType.Int);

            clsParam.Value = iEmailTypeID;


            // Added without a size, so SqlClient infers the length from the e-mail text.
            clsParam = cmd.Parameters.Add("@Value", SqlDbType.VarChar);

            clsParam.Value = newClientProfile.Email;



            clsParam = cmd.Parameters.Add("@Description", SqlDbType.VarChar);

            clsParam.Value = newClientProfile.EmailDescription;



            clsParam = cmd.Parameters.Add("@EmployeeID", SqlDbType.Int);

            clsParam.Value = clsContext.EmployeeId;



            clsParam = cmd.Parameters.Add("@AllowAutoAdd", SqlDbType.Bit);

            clsParam.Value = newClientProfile.AllowAutoAdd;



            clsParam = cmd.Parameters.Add("@DistMethodInd", SqlDbType.Bit);

            // DistMethodInd is always sent as false, while AllowAutoAdd and OptOut come from the
            // incoming profile.
            clsParam.Value = false;



            clsParam = cmd.Parameters.Add("@OptOut", SqlDbType.Bit);

            clsParam.Value = newClientProfile.OptOut;



            clsContext.Agency.DatabaseProxy.ExecuteNonQuery(cmd);

         }



         // A normal return is true whether or not the e-mail step ran.
         return blnFailCheck;

      }



      #endregion Create Client

   }
}
