/*
 * Loads the XSETCommlHiredBorrowed rows for one XSet header into CommlHiredBorrowedRow objects. It
 * runs a parameterized four-column SELECT through CDatabase, resolves the ordinals once, and maps
 * each row into a new row object.
 */
using System.Data.SqlClient;
using System.Data;
using SISNetUtilities;
using System.ServiceModel;
using PhxCompS;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CommlHiredBorrowedLoader : XSetTableLoaderBase
  {
    public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
    {
      // Returned even when empty, so callers never receive null from this loader.
      XSetTable<CommlHiredBorrowedRow> rows = new XSetTable<CommlHiredBorrowedRow>();

      SqlCommand commlHiredBorrowedCmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, PKGRefXSETID
                FROM XSETCommlHiredBorrowed
                WHERE XSETHeaderID = @XSETHeaderID");

      SqlParameter xsetHeaderIDParm = commlHiredBorrowedCmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParm.Value = xsetHeaderID;

      using (IDataReader dataReader = database.ExecuteReader(commlHiredBorrowedCmd))
      {
        int XSetIDOrdinal = dataReader.GetOrdinal("XSetID");
        int ParentXSETIDOrdinal = dataReader.GetOrdinal("ParentXSETID");
        int LinkIndOrdinal = dataReader.GetOrdinal("LinkInd");
        int PKGRefXSETIDOrdinal = dataReader.GetOrdinal("PKGRefXSETID");

        while (dataReader.Read())
        {
          CommlHiredBorrowedRow row = new CommlHiredBorrowedRow();

          // XSetID uses plain GetInt32; ParentXSETID, LinkInd and PKGRefXSETID are all nullable
          // ints.
          row.XSetID = dataReader.GetInt32(XSetIDOrdinal);
          row.ParentXSETID = dataReader.GetNullableInt32(ParentXSETIDOrdinal);
          row.LinkInd = dataReader.GetNullableInt32(LinkIndOrdinal);
          row.PKGRefXSETID = dataReader.GetNullableInt32(PKGRefXSETIDOrdinal);

          // Each result row becomes one table entry; the table is not deduplicated or sorted.
          rows.Add(row);
        }
      }

      return rows;
    }
  }
}
