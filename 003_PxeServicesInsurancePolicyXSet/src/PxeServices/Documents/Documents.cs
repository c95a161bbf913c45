/*
 * Serves document searches and chunked document downloads. The two search methods run SQL through
 * the call context's database proxy and map each reader row into result objects.
 * GetDocumentContents needs a sequence of calls. The first call (sequence 0 or an empty fetch ID)
 * pulls the whole document, writes it to a temp file named by a new GUID and returns that GUID as
 * the fetch ID. Later calls pass the same fetch ID with rising sequence numbers to read further
 * slices, and the temp file, the only state shared between calls, is deleted once the last slice
 * is read.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using PhxLibS;
using System.ServiceModel;   // required

namespace PxeServices.Documents
{
    /// <summary>
    /// Implements IDocuments with ASP.NET compatibility allowed but not required. The class has no
    /// fields, and each method builds its own CallContext.
    /// </summary>
    [ServiceBehavior(Namespace = "http://docservices.example")]  // required
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    class Documents : IDocuments
    {
        #region IDocuments Members

        /// <summary>
        /// Returns up to 100 documents of one entity whose file name or description contains
        /// searchKey anywhere. The key goes in as a parameter and is joined into the LIKE pattern
        /// inside SQL, so '%' or '_' typed in the key still act as LIKE wildcards.
        /// </summary>
        public DocumentSearchResultList SimpleSearch(int entityID, string searchKey)
        {
            CallContext PxeContext = new CallContext();
 
            SqlCommand cmd =  new SqlCommand("SELECT TOP 100 TFDocumentID, FileName, DocDesc, RefType, DocLink, DocOwner, AddedTs, AddedBy, GroupName, VersionRefID " +
                                             "FROM dbo.vSEARCH_Document D LEFT JOIN TFGroup G ON D.TFGroupID = G.TFGroupID WHERE EntityID = @EntityID AND (FileName LIKE '%' + @SearchKey + '%' OR DocDesc LIKE '%' + @SearchKey + '%')");
            SqlParameter sqlParam;

            // Counts the rows read. Together with TOP 100 in the query it caps the list at 100
            // entries, so raising only one of the two limits still leaves the lower one in force.
            int intIdx = 0;
            DocumentSearchResultList docSearchResultList = new DocumentSearchResultList();
            DocumentSearchResult docSearchResult;

            sqlParam = cmd.Parameters.Add("@EntityID", SqlDbType.Int);
            sqlParam.Value = entityID;
            // A null searchKey throws here at Length before any query runs. An empty key makes the
            // pattern '%%', which matches every non-null name or description.
            sqlParam = cmd.Parameters.Add("@SearchKey", SqlDbType.VarChar, searchKey.Length);
            sqlParam.Value = searchKey;

            using (IDataReader dr = PxeContext.Agency.DatabaseProxy.ExecuteReader(cmd))
            {
                // Ordinals are looked up once before the loop, so each row reads its columns by
                // position.
                int tfDocumentIdOrdinal = dr.GetOrdinal("TFDocumentId");
                int docNameOrdinal = dr.GetOrdinal("FileName");
                int docDescOrdinal = dr.GetOrdinal("DocDesc");
                int refTypeOrdinal = dr.GetOrdinal("RefType");
                int docLinkOrdinal = dr.GetOrdinal("DocLink");
                int docOwnerOrdinal = dr.GetOrdinal("DocOwner");
                int addTsOrdinal = dr.GetOrdinal("AddedTs");
                int recAddedByOrdinal = dr.GetOrdinal("AddedBy");
                int groupNameOrdinal = dr.GetOrdinal("GroupName");
                int versionRefIDOrdinal = dr.GetOrdinal("VersionRefID");

                while (dr.Read())
                {
                    docSearchResult = new DocumentSearchResult();

                    docSearchResult.DocumentId = dr.GetDefaultableInt32(tfDocumentIdOrdinal);
                    docSearchResult.Name = dr.GetDefaultableString(docNameOrdinal);
                    docSearchResult.Description = dr.GetDefaultableString(docDescOrdinal);
                    docSearchResult.DocumentType = dr.GetDefaultableString(refTypeOrdinal);
                    docSearchResult.DocumentLink = dr.GetDefaultableString(docLinkOrdinal);
                    docSearchResult.Owner = dr.GetDefaultableString(docOwnerOrdinal);
                    docSearchResult.AddedByDt = dr.GetDefaultableDateTime(addTsOrdinal);
                    docSearchResult.AddedByEmployeeName = dr.GetDefaultableString(recAddedByOrdinal); 
                    docSearchResult.GroupName = dr.GetDefaultableString(groupNameOrdinal);
                    docSearchResult.VersionRefId = dr.GetDefaultableInt32(versionRefIDOrdinal);

                    docSearchResultList.Add(docSearchResult);
                    intIdx++;
                    if (intIdx >= 100) break;
                }
            }
            return docSearchResultList;
        }

        public DocumentInfoList GetDocumentList(long entityID, long profileID, string profileType, string startDate, string endDate, bool showHidden, int tfCategoryID)
        {
            CallContext PxeContext = new CallContext();

            // Parameters bind by name, so the order they are added below need not match the order
            // in this EXEC list.
            SqlCommand cmd = new SqlCommand("EXEC sCLN_GetDocumentList @EntityID, @ProfileType, @RefID, @StartDt, @EndDt, @ShowHidden, @TFCategoryID");

            DocumentInfoList docInfoList = new DocumentInfoList();

            DocumentInfo docInfo;

            SqlParameter sqlParam;

            sqlParam = cmd.Parameters.Add("@EntityID", SqlDbType.Int);
            sqlParam.Value = entityID;

            sqlParam = cmd.Parameters.Add("@RefID", SqlDbType.Int);
            sqlParam.Value = profileID;

            // As in SimpleSearch, a null profileType throws here before the query runs.
            sqlParam = cmd.Parameters.Add("@ProfileType", SqlDbType.VarChar, profileType.Length);
            sqlParam.Value = profileType;

            sqlParam = cmd.Parameters.Add("@StartDt", SqlDbType.DateTime);
            sqlParam.Value = startDate;

            sqlParam = cmd.Parameters.Add("@EndDt", SqlDbType.DateTime);
            sqlParam.Value = endDate;

            sqlParam = cmd.Parameters.Add("@ShowHidden", SqlDbType.Bit);
            // The boolean is sent as bit 1 or 0.
            sqlParam.Value = showHidden ? 1 : 0;

            sqlParam = cmd.Parameters.Add("@TFCategoryID", SqlDbType.Int);
            sqlParam.Value = tfCategoryID;

            using (IDataReader dr = PxeContext.Agency.DatabaseProxy.ExecuteReader(cmd))
            {
                int idOrdinal = dr.GetOrdinal("ID");
                int idTypeOrdinal = dr.GetOrdinal("IDType");
                int docTypeOrdinal = dr.GetOrdinal("DocType");
                int tfDocIDOrdinal = dr.GetOrdinal("TFDocumentID");
                int descriptionOrdinal = dr.GetOrdinal("Description");
                int filenameOrdinal = dr.GetOrdinal("Filename");
                int docLinkOrdinal = dr.GetOrdinal("DocLink");
                int lastUpdateDtOrdinal = dr.GetOrdinal("LastUpdated");
                int updatedByOrdinal = dr.GetOrdinal("UpdatedBy");
                int refIdOrdinal = dr.GetOrdinal("RefID");
                int groupNameOrdinal = dr.GetOrdinal("GroupName");
                int lastPrintedDtOrdinal = dr.GetOrdinal("LastPrintedDt");
                int ExtOrdinal = dr.GetOrdinal("Ext");
                int HideIndOrdinal = dr.GetOrdinal("HideInd");
                int isCertOrdinal = dr.GetOrdinal("IsCertificate");

                 while (dr.Read())
                {
                    docInfo = new DocumentInfo();

                    docInfo.ID = dr.GetDefaultableInt32(idOrdinal);
                    docInfo.IDType = dr.GetDefaultableString(idTypeOrdinal);
                    docInfo.DocType = dr.GetDefaultableString(docTypeOrdinal);
                    docInfo.TFDocumentID = dr.GetDefaultableInt32(tfDocIDOrdinal);
                    docInfo.Description = dr.GetDefaultableString(descriptionOrdinal);
                    docInfo.Filename = dr.GetDefaultableString(filenameOrdinal);
                    docInfo.DocLink = dr.GetDefaultableString(docLinkOrdinal);
                    docInfo.LastUpdateDt = dr.GetDefaultableDateTime(lastUpdateDtOrdinal);
                    docInfo.LastUpdateEmployeeName = dr.GetDefaultableString(updatedByOrdinal);
                    docInfo.RefID = dr.GetDefaultableInt32(refIdOrdinal);
                    docInfo.GroupName = dr.GetDefaultableString(groupNameOrdinal);
                    docInfo.Ext = dr.GetDefaultableString(ExtOrdinal);
                    docInfo.Hidden = dr.GetDefaultableBoolean(HideIndOrdinal);
                    // A row counts as a certificate when its IsCertificate flag is set or its file
                    // name ends in ".xst" in any letter case. For example, "Policy.XST" lowercases
                    // to "policy.xst" and matches.
                    docInfo.IsCertificate = dr.GetDefaultableBoolean(isCertOrdinal) || docInfo.Filename.ToLower().EndsWith(".xst");
                    docInfoList.Add(docInfo);
                }
                 // Returning inside the using block still disposes the reader on the way out.
                 return docInfoList;
            }
        }

        /// <summary>
        /// Looks up the TFCategoryID of one TFDocument row. It returns -1 when no row matches.
        /// </summary>
        private int GetDocumentTFCategory(int TFDocumentID)
        {
            CallContext PxeContext = new CallContext();
            int retVal = -1;
            SqlCommand cmd = new SqlCommand("select TFCategoryID from TFDocument where TFDocumentID=@TFDocumentID");
            cmd.Parameters.AddWithValue("@TFDocumentID", TFDocumentID);
            using (IDataReader recTFDocument = PxeContext.Agency.DatabaseProxy.ExecuteReader(cmd))
            {
                // Read moves onto the first row before its value is taken. HasRows then decides
                // between that value and -1.
                recTFDocument.Read();
                if (((System.Data.Common.DbDataReader)recTFDocument).HasRows)
                {
                    retVal = recTFDocument.GetInt32(recTFDocument.GetOrdinal("TFCategoryID"));
                }
                else
                {
                    return -1;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns one slice of a document's bytes. itemID is a version reference ID when
        /// versionFlag is true and a TFDocumentID otherwise. isCert switches the source from stored
        /// contents to a generated certificate PDF. sequence is zero-based, and each slice starts
        /// at sequence times chunkSize.
        /// </summary>
        public DocumentChunk GetDocumentContents(long entityID, int itemID, bool versionFlag, int employeeID, bool lockFlag, string fileFetchID, int sequence, int chunkSize, bool isCert)
        {
             CallContext PxeContext = new CallContext();
             Certificates certificates = new Certificates();

             CTFileSystem fileSys = PxeContext.Agency.TFileSystem;

             string path;
             int docCategoryType, objType, owner, docID, versionRefID;
             int fileSize = 0, currentChunkSize = 0;
             bool bLastChunk=false;
             DocumentChunk docChunk = new DocumentChunk();

             // Get the TFDocumentId
             if(versionFlag)
             {
                 // With versionFlag the record is found by version reference, so the TFDocumentID
                 // comes from the record rather than from itemID.
                 CTFDocument doc = fileSys.GetTFDocument(itemID, true); // get TFDocument from verison ref id
                 objType = doc.ObjectTypeID;
                 owner = doc.OwnerID;
                 docID = doc.TFDocumentID;
                 versionRefID = doc.VersionRefID;
             }
             else
             {
                 CTFDocument doc = fileSys.GetTFDocument(itemID, false); // get TFDocument from TFDocumentID
                 objType = doc.ObjectTypeID;
                 owner = doc.OwnerID;
                 docID = itemID;
                 versionRefID = doc.VersionRefID;
             }

             // Try to lock the file
             if(lockFlag == true)
             {
                 // The lock is requested under the context's employee ID before any contents are
                 // read. Failing to get it ends the call with an exception before any temp file is
                 // written.
                 if (!fileSys.LockFile(docID, PxeContext.EmployeeId))
                 {
                     throw new Exception("Unable to obtain lock on file before reading");
                 }
             }

             // Get the TFCategory of the document
             // Method is clunky with a try/catch but is based upon how GetContents method checks for a valid TFDocumentID
             try
             {
                 // Any exception from the category lookup is caught and recorded as -1, so a
                 // failed lookup does not stop the download at this point.
                 docCategoryType = GetDocumentTFCategory(docID);
             }
             catch
             {
                 docCategoryType = -1;
             }

             //Step 1 - Acquire the file
             path = PxeContext.Agency.ResolvePath("Temp");

             //If first chunk, convert to file, else pickup file
             if (sequence == 0 || fileFetchID.Length == 0)
             {
                 // Only this branch builds the temp file. With sequence 0, a fetch ID passed in is
                 // replaced by a new GUID, and a fresh copy of the document is written.
                 byte[] docFileContents;

                 if (isCert)
                 {
                     docFileContents = certificates.GetCertificatePDF(owner, objType, docID, versionRefID);
                 }
                 else
                 {
                     docFileContents = fileSys.GetContents(itemID, versionFlag);
                 }
                 // A null result from either source fails here, before a temp file is created.
                 if(docFileContents == null)
                 {
                     throw new Exception("Unable to retrieve document from T-File");
                 }

                 // A new GUID per download gives each download its own temp file.
                 fileFetchID = System.Guid.NewGuid().ToString();

                 if (!Directory.Exists(path))
                 {
                     Directory.CreateDirectory(path);
                 }

                 // FileMode.Create overwrites any existing file of the same name; the GUID name
                 // makes such a clash unlikely.
                 FileStream fileHolder = new FileStream(String.Format("{0}\\{1}", path, fileFetchID), FileMode.Create);
                 fileHolder.Write(docFileContents, 0, docFileContents.Length);
                 fileHolder.Close();
             }

             //Step 2 - Get the current chunk
             bLastChunk=false;
             currentChunkSize = 0;
             string fileNamePath = String.Format("{0}\\{1}", path, fileFetchID);
             // Rejects fetch IDs that resolve outside the temp folder, such as "..\\other". Later
             // calls take the fetch ID from the caller rather than generating it.
             if (!IsInsideFolder(path, fileNamePath))
             {
                 throw new Exception("Invalid file fetch ID");
             }
             FileStream readFile = new FileStream(fileNamePath, FileMode.Open, FileAccess.Read, FileShare.Read);

             docChunk.FileFetchID = fileFetchID;
             docChunk.TotalLength = readFile.Length;

            // The chunked path runs when the file is bigger than one chunk or when this is not the
            // first call. With TotalLength 250 and chunkSize 100, sequence 0 reads 100 bytes at
            // offset 0 and sequence 1 reads 100 at offset 100. Sequence 2 has 50 bytes left, reads
            // them at offset 200, and is marked last.
            if (docChunk.TotalLength > chunkSize || sequence > 0)
             {
 		  		// This is the count of bytes left after earlier slices. Exactly chunkSize left,
 		  		// such as 200 bytes with chunkSize 100 at sequence 1, counts as the last slice.
 		  		if((docChunk.TotalLength - (sequence * chunkSize)) > chunkSize)
 		  		{   
                     docChunk.Contents = new Byte[chunkSize];
                    currentChunkSize = chunkSize;
                }
 		  		else
 		  		{   
                     docChunk.Contents = new Byte[docChunk.TotalLength - (sequence*chunkSize)];
                    currentChunkSize = ((int)docChunk.TotalLength) - (sequence*chunkSize);
                    bLastChunk = true;
                }
                  
                readFile.Seek(sequence * chunkSize, SeekOrigin.Begin);
                readFile.Read(docChunk.Contents, 0, currentChunkSize);

                readFile.Close();
              }
             else  // We're only sending one chunk, and it can contain the entire documnent
             {
                // A file no larger than chunkSize goes out whole on the first call. For example,
                // 80 bytes with chunkSize 100 returns all 80 bytes, marked last.
                docChunk.Contents = new Byte[docChunk.TotalLength];
                readFile.Read(docChunk.Contents, 0, (int)docChunk.TotalLength);
                bLastChunk = true;

                readFile.Close();
            }

             // Step 3 Delete the file
             if (bLastChunk)
             {
                 // After this delete, a later request with the same fetch ID cannot open the file,
                 // so it needs a new download starting at sequence 0.
                 File.Delete(fileNamePath);
             }

            return docChunk;
        }

        /// <summary>
        /// Resolves both paths to absolute form and accepts filePath only when it lies strictly
        /// below folder. The trailing separator stops a sibling such as "C:\Temp2\x" from passing
        /// for "C:\Temp". The length test rejects the folder itself, and the prefix comparison
        /// ignores case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string baseFull = Path.GetFullPath(String.Format("{0}\\", folder));
            string fileFull = Path.GetFullPath(filePath);
            return fileFull.Length > baseFull.Length && fileFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
