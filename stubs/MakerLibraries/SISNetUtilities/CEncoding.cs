// Stand-in for the maker's SISNetUtilities.CEncoding: the MD5 hash of a string's UTF-8 bytes, as hexadecimal text.
using System.Security.Cryptography;
using System.Text;

namespace SISNetUtilities
{
  public class CEncoding
  {
    public string MD5HashString(string text)
    {
      using (var md5 = MD5.Create())
      {
        var hash = new StringBuilder();
        foreach (var b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
        {
          hash.Append(b.ToString("x2"));
        }
        return hash.ToString();
      }
    }
  }
}
