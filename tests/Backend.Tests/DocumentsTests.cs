/*
 * Exercises the document service against an agency seeded with four documents owned by profile 5;
 * one of them is a certificate backed by stored XML. The constructor also writes document 1's
 * bytes to a file named after its ID under the temp folder's TFile directory, and the content
 * tests read that file back in chunks. Every call goes through Call, which passes the current
 * BackEnd.SessionKey and varies only the user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using PxeServices;
using PxeServices.Documents;
using SISNetUtilities;
using Xunit;

namespace Backend.Tests
{
  public class DocumentsTests
  {
    private readonly CDatabase database;
    /// <summary>
    /// Holds 2,500 generated bytes, more than two 1,000-byte chunks, so a chunked read takes three
    /// calls (1000, 1000, 500).
    /// </summary>
    private readonly byte[] lease = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();

    public DocumentsTests()
    {
      database = BackEnd.CreateAgency("docssvc");
      database.Execute(@"
        INSERT INTO Profile (ProfileID, EntityID, FName, LName) VALUES (5, 1, 'Carl', 'Client'), (6, 1, 'Harbor', 'Holdings');
        INSERT INTO TFDocument (TFDocumentID, EntityID, ObjectTypeID, OwnerID, FileName, DocDesc, HideInd, AddedTs, AddedBy) VALUES
          (1, 1, 0, 5, 'lease.docx', 'Office lease', 0, '2024-03-01', 11), (2, 1, 0, 5, 'photo.jpg', 'Roof damage', 1, '2024-04-01', 11),
          (3, 1, 0, 5, 'old.docx', 'Old letter', 0, '2020-01-01', 12), (4, 1, 0, 5, 'cert.xst', 'Certificate', 0, '2024-05-01', 11);
        INSERT INTO XSETHeader (XSETHeaderID, LOB) VALUES (40, 'CERT');
        INSERT INTO GenericXML (XSetHeaderID, XML) VALUES (40, '<SAVED><F Field=""CertHolderID"">6</F><F Field=""NAICID"">12345</F></SAVED>');
        INSERT INTO Certificate (ProfileID, CertHolderID, TFDocumentID, XSetHeaderID, FormName) VALUES (5, 6, 4, 40, 'ACORD 25');");
      // The service is expected to find document 1's contents in a file named by its ID in this
      // folder.
      var store = Path.Combine(Path.GetTempPath(), "docssvc", "TFile");
      Directory.CreateDirectory(store);
      File.WriteAllBytes(Path.Combine(store, "1"), lease);
    }

    private static T Call<T>(string user, Func<IDocuments, T> call) =>
      BackEnd.Call("Documents", @"docssvc\" + user, call, sessionKey: BackEnd.SessionKey);

    [Fact]
    public void SimpleSearchFindsDocumentsByNameOrDescription()
    {
      // Matching ignores case, and of the seeded documents only document 1 mentions a lease.
      Assert.Equal(new[] { 1 }, Call("ann", d => d.SimpleSearch(1, "LEASE")).Select(r => r.DocumentId));
      // Document 2 is hidden (HideInd 1), yet the search still returns it, with a link naming its
      // owning client and the name of employee 11, who added it.
      var roof = Assert.Single(Call("ann", d => d.SimpleSearch(1, "roof")));
      Assert.Equal(new[] { "photo.jpg", "Client: Carl Client", "Ann Archer" }, new[] { roof.Name, roof.DocumentLink, roof.AddedByEmployeeName });
    }

    [Fact]
    public void GetDocumentListListsAClientsDocumentsOfTheDateRangeAndTheHiddenOnesWhenAsked()
    {
      // Document 3 was added before the requested range, and hidden document 2 is left out while
      // the flag is false. The remaining two come newest added first.
      var shown = Call("ann", d => d.GetDocumentList(1, 5, "C", "2024-01-01", "2024-12-31", false, 0));
      Assert.Equal(new[] { 4, 1 }, shown.Select(x => x.TFDocumentID));
      Assert.True(shown[0].IsCertificate);
      // With the hidden flag set, document 2 appears between 4 and 1 in added order and is marked
      // Hidden.
      var all = Call("ann", d => d.GetDocumentList(1, 5, "C", "2024-01-01", "2024-12-31", true, 0));
      Assert.Equal(new[] { 4, 2, 1 }, all.Select(x => x.TFDocumentID));
      Assert.True(all[1].Hidden);
    }

    [Fact]
    public void GetDocumentContentsGivesALargeDocumentInChunksAndALockedReadLocksIt()
    {
      // The first call passes an empty fetch ID and sequence 0 and asks for the lock. Later calls
      // reuse the returned FileFetchID with the next sequence until TotalLength bytes are
      // collected.
      var chunk = Call("ann", d => d.GetDocumentContents(1, 1, false, 11, true, "", 0, 1000, false));
      var contents = new List<byte>(chunk.Contents);
      for (int sequence = 1; contents.Count < chunk.TotalLength; sequence++)
      {
        contents.AddRange(Call("ann", d => d.GetDocumentContents(1, 1, false, 11, false, chunk.FileFetchID, sequence, 1000, false)).Contents);
      }
      Assert.Equal(1000, chunk.Contents.Length);
      Assert.Equal(lease, contents.ToArray());
      // The locked read records employee 11 as the locker on the document row.
      Assert.Equal(11, database.Scalar("SELECT LockedByEmployeeID FROM TFDocument WHERE TFDocumentID = 1"));
      // A second user who asks for the lock on the same document gets a service fault.
      var fault = Assert.Throws<FaultException<PxeServiceFault>>(() => Call("bob", d => d.GetDocumentContents(1, 1, false, 12, true, "", 0, 1000, false)));
      Assert.Contains("Unable to obtain lock", fault.Detail.Reason);
    }

    [Fact]
    public void TheTemporaryCopyIsDeletedWithTheLastChunkOfAOneChunkOrWholeChunksFetch()
    {
      // A chunk size of 100000 fetches the 2,500 bytes in one chunk, and 1250 fetches them in
      // exactly two, so in both cases the last chunk ends at the file's end.
      foreach (var chunkSize in new[] { 100000, 1250 })
      {
        var contents = new List<byte>();
        var fetchID = "";
        for (int sequence = 0; contents.Count < lease.Length; sequence++)
        {
          var chunk = Call("ann", d => d.GetDocumentContents(1, 1, false, 11, false, fetchID, sequence, chunkSize, false));
          fetchID = chunk.FileFetchID;
          contents.AddRange(chunk.Contents);
        }
        Assert.Equal(lease, contents.ToArray());
        // After the last chunk, no copy named by the fetch ID is expected in the Temp folder.
        Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "docssvc", "Temp", fetchID)));
      }
    }

    [Fact]
    public void ACertificateComesBackAsAPdfWithItsHolderAndInsurer()
    {
      // With the last argument true, certificate document 4 is expected back as PDF text. The
      // holder name comes from profile 6, the CertHolderID in the stored XML, and the NAIC ID
      // comes from the same XML.
      var text = Encoding.ASCII.GetString(Call("ann", d => d.GetDocumentContents(1, 4, false, 11, false, "", 0, 100000, true)).Contents);
      Assert.StartsWith("%PDF-", text);
      Assert.Contains("(CertHolderName: Harbor Holdings)", text);
      Assert.Contains("(NAICID: 12345)", text);
    }
  }
}
