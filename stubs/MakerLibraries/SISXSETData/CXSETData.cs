// Stand-in for the maker's SISXSETData.CXSETData: creates and opens the XSets of an agency's database (XSETHeader).
using System.Data;
using System.Data.SqlClient;
using PhxLibS;
using SISXSetNet;

namespace SISXSETData
{
  public class CXSETData
  {
    /// <summary>A new, empty XSet of this line of business (the short description); XSETHeader has no column for the long one.</summary>
    public CXSet CreateNewXSet(CAgency agency, string longDesc, string shortDesc)
    {
      var cmd = new SqlCommand("INSERT INTO XSETHeader (LOB, LastXSETID) VALUES (@LOB, 0); SELECT @@IDENTITY");
      cmd.Parameters.Add("@LOB", SqlDbType.VarChar).Value = shortDesc;
      return new CXSet { XSetHeaderID = System.Convert.ToInt32(agency.DatabaseProxy.ExecuteScalar(cmd)), LOB = shortDesc };
    }

    /// <summary>The XSet of this XSETHeaderID, or null when there is none.</summary>
    public CXSet BuildXSET(int xsetId, CAgency agency)
    {
      var cmd = new SqlCommand("SELECT XSETHeaderID, LOB FROM XSETHeader WHERE XSETHeaderID = @XSETHeaderID");
      cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int).Value = xsetId;
      using (var reader = agency.DatabaseProxy.ExecuteReader(cmd))
      {
        if (!reader.Read())
        {
          return null;
        }
        return new CXSet { XSetHeaderID = reader.GetInt32(0), LOB = reader.IsDBNull(1) ? null : reader.GetString(1) };
      }
    }
  }
}
