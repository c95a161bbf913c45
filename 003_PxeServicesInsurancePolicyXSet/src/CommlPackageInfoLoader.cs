/*
 * Loads the XSETCommlPackageInfo rows for one XSet header into CommlPackageInfoRow objects. A
 * parameterized SELECT of 16 columns is executed through CDatabase, and ordinals are resolved once
 * by name. Each row is then mapped using nullable int, decimal, DateTime and Int16 reads plus
 * defaultable strings. The rows carry only XSetID and LinkInd as links; there is no parent or
 * reference column.
 */
using System.Data.SqlClient;
using System.Data;
using SISNetUtilities;
using System.ServiceModel;
using PhxCompS;

namespace PxeServices.Insurance.Policy.XSet
{
  /// <summary>
  /// The fully qualified base name resolves to the same XSetTableLoaderBase the sibling loaders
  /// name directly, because this class is declared in that namespace.
  /// </summary>
  public class CommlPackageInfoLoader : PxeServices.Insurance.Policy.XSet.XSetTableLoaderBase
  {
    public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
    {
      // Created before the query, so a header with no package rows yields an empty table.
      XSetTable<CommlPackageInfoRow> rows = new XSetTable<CommlPackageInfoRow>();

      // The query has no ORDER BY, so row order in the returned table follows whatever the
      // database returns.
      SqlCommand commlPackageInfoCmd = new SqlCommand(@"SELECT XSetID, LinkInd, Description, LOBCd, LOBSubCd, CurTermAmt, PMACd, NAICCd, EffDt, CompanyProdCd, NetChangeAmt, NominalTermAmt, WrittenAmt, RtDt, GrpId, NumLosses
                FROM XSETCommlPackageInfo
                WHERE XSETHeaderID = @XSETHeaderID");

      SqlParameter xsetHeaderIDParm = commlPackageInfoCmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParm.Value = xsetHeaderID;

      using (IDataReader dataReader = database.ExecuteReader(commlPackageInfoCmd))
      {
        int XSetIDOrdinal = dataReader.GetOrdinal("XSetID");
        int LinkIndOrdinal = dataReader.GetOrdinal("LinkInd");
        int DescriptionOrdinal = dataReader.GetOrdinal("Description");
        int LOBCdOrdinal = dataReader.GetOrdinal("LOBCd");
        int LOBSubCdOrdinal = dataReader.GetOrdinal("LOBSubCd");
        int CurTermAmtOrdinal = dataReader.GetOrdinal("CurTermAmt");
        int PMACdOrdinal = dataReader.GetOrdinal("PMACd");
        int NAICCdOrdinal = dataReader.GetOrdinal("NAICCd");
        int EffDtOrdinal = dataReader.GetOrdinal("EffDt");
        int CompanyProdCdOrdinal = dataReader.GetOrdinal("CompanyProdCd");
        int NetChangeAmtOrdinal = dataReader.GetOrdinal("NetChangeAmt");
        int NominalTermAmtOrdinal = dataReader.GetOrdinal("NominalTermAmt");
        int WrittenAmtOrdinal = dataReader.GetOrdinal("WrittenAmt");
        int RtDtOrdinal = dataReader.GetOrdinal("RtDt");
        int GrpIdOrdinal = dataReader.GetOrdinal("GrpId");
        int NumLossesOrdinal = dataReader.GetOrdinal("NumLosses");

        while (dataReader.Read())
        {
          CommlPackageInfoRow row = new CommlPackageInfoRow();

          // XSetID alone is read with plain GetInt32, so a NULL there gets no handling in this
          // method.
          row.XSetID = dataReader.GetInt32(XSetIDOrdinal);
          row.LinkInd = dataReader.GetNullableInt32(LinkIndOrdinal);
          row.Description = dataReader.GetDefaultableString(DescriptionOrdinal);
          row.LOBCd = dataReader.GetDefaultableString(LOBCdOrdinal);
          row.LOBSubCd = dataReader.GetDefaultableString(LOBSubCdOrdinal);
          // CurTermAmt, NetChangeAmt, NominalTermAmt and WrittenAmt are independent nullable
          // decimals. The loader does not derive one from another.
          row.CurTermAmt = dataReader.GetNullableDecimal(CurTermAmtOrdinal);
          row.PMACd = dataReader.GetDefaultableString(PMACdOrdinal);
          row.NAICCd = dataReader.GetDefaultableString(NAICCdOrdinal);
          // EffDt and RtDt are the two date columns, both nullable.
          row.EffDt = dataReader.GetNullableDateTime(EffDtOrdinal);
          row.CompanyProdCd = dataReader.GetDefaultableString(CompanyProdCdOrdinal);
          row.NetChangeAmt = dataReader.GetNullableDecimal(NetChangeAmtOrdinal);
          row.NominalTermAmt = dataReader.GetNullableDecimal(NominalTermAmtOrdinal);
          row.WrittenAmt = dataReader.GetNullableDecimal(WrittenAmtOrdinal);
          row.RtDt = dataReader.GetNullableDateTime(RtDtOrdinal);
          row.GrpId = dataReader.GetDefaultableString(GrpIdOrdinal);
          // NumLosses is read as a nullable 16-bit integer, unlike the 32-bit LinkInd.
          row.NumLosses = dataReader.GetNullableInt16(NumLossesOrdinal);

          // Rows are appended as read, with no check for duplicate XSetIDs.
          rows.Add(row);
        }
      }

      return rows;
    }
  }
}
