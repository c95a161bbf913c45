// Stand-in for the maker's SISXSetNet.CXSet: an XSet (a policy's or a form's data set) of the agency's database, by
// its XSETHeader row, with the form's XML when it has one.
namespace SISXSetNet
{
  public class CXSet
  {
    public int XSetHeaderID { get; set; }

    public string LOB { get; set; }

    /// <summary>The XML of the form that the XSet holds (GENVIEW as generated, SAVED once saved).</summary>
    public string GenericXML { get; set; }
  }
}
