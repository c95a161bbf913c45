// Stand-in for the maker's PhxLibS.CTFDocument: a document of the agency's T-File, as its TFDocument row gives it.
namespace PhxLibS
{
  public class CTFDocument
  {
    public int TFDocumentID { get; set; }

    /// <summary>The kind of object that owns the document (a client, a policy, ...).</summary>
    public int ObjectTypeID { get; set; }

    public int OwnerID { get; set; }

    public int VersionRefID { get; set; }
  }
}
