/*
 * Loads the XSETCoveredAuto rows for one header ID into an XSetTable of CoveredAutoRow, copying
 * XSetID, the parent, LinkInd and an effective date from each record. The parent column and
 * property are spelled ParentXSetID here, unlike the ParentXSETID used on several sibling row
 * types.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CoveredAutoLoader : XSetTableLoaderBase
  {
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<CoveredAutoRow>();
      // The verbatim tail's line break separates EffDt from FROM. With no ORDER BY, rows keep the
      // database's order.
      var selectQuery = new SqlCommand("SELECT XSetID, ParentXSetID, LinkInd, EffDt" +
                @"
                FROM XSETCoveredAuto
                WHERE XSETHeaderID = @XSETHeaderID");

      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        int xsetID = dataReader.GetOrdinal("XSetID");
        int parentXSetID = dataReader.GetOrdinal("ParentXSetID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int effDt = dataReader.GetOrdinal("EffDt");

        while (dataReader.Read())
        {
          CoveredAutoRow rowData = new CoveredAutoRow();
          rowData.XSetID = dataReader.GetInt32(xsetID);
          rowData.ParentXSetID = dataReader.GetNullableInt32(parentXSetID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          rowData.EffDt = dataReader.GetNullableDateTime(effDt);
          
          existingXSetData.Add(rowData);
        }
      }
      // A header with no rows gives back an empty table, not null.
      return existingXSetData;
    }
  }
}
