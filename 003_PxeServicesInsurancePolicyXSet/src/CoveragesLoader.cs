/*
 * Loads the XSETCoverages rows for one header ID into an XSetTable of CoveragesRow. Each row holds
 * a required XSetID plus three integer columns read with the nullable helper. This table selects
 * no ParentXSETID; its reference column is RefXSETID.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CoveragesLoader : XSetTableLoaderBase
  {
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<CoveragesRow>();
      // PkgRefXSETId must be spelled the same here and in GetOrdinal. The verbatim tail's line
      // break separates it from FROM.
      var selectQuery = new SqlCommand("SELECT XSetID, RefXSETID, LinkInd, PkgRefXSETId" +
                @"
                FROM XSETCoverages
                WHERE XSETHeaderID = @XSETHeaderID");

      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        int xsetID = dataReader.GetOrdinal("XSetID");
        int refXSETID = dataReader.GetOrdinal("RefXSETID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int pkgRefXSETId = dataReader.GetOrdinal("PkgRefXSETId");

        while (dataReader.Read())
        {
          CoveragesRow rowData = new CoveragesRow();
          rowData.XSetID = dataReader.GetInt32(xsetID);
          rowData.RefXSETID = dataReader.GetNullableInt32(refXSETID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          rowData.PkgRefXSETId = dataReader.GetNullableInt32(pkgRefXSETId);
          
          existingXSetData.Add(rowData);
        }
      }
      // An empty result still returns an empty table, not null.
      return existingXSetData;
    }
  }
}
