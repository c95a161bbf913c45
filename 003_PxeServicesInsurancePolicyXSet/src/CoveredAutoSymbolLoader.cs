/*
 * Loads the XSETCoveredAutoSymbol rows for one header ID into an XSetTable of
 * CoveredAutoSymbolRow. Each record supplies a required XSetID, a nullable ParentXSetID and
 * LinkInd, a coverage code, an effective date and a symbol code.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CoveredAutoSymbolLoader : XSetTableLoaderBase
  {
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<CoveredAutoSymbolRow>();
      // The line break opening the verbatim tail separates SymbolCd from FROM. There is no ORDER
      // BY, so table order follows the database.
      var selectQuery = new SqlCommand("SELECT XSetID, ParentXSetID, LinkInd, CovCd, EffDt, SymbolCd" +
                @"
                FROM XSETCoveredAutoSymbol
                WHERE XSETHeaderID = @XSETHeaderID");

      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        // Ordinals are fixed once before reading; any name not in the SELECT list fails here,
        // before any row is read.
        int xsetID = dataReader.GetOrdinal("XSetID");
        int parentXSetID = dataReader.GetOrdinal("ParentXSetID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int covCd = dataReader.GetOrdinal("CovCd");
        int effDt = dataReader.GetOrdinal("EffDt");
        int symbolCd = dataReader.GetOrdinal("SymbolCd");

        while (dataReader.Read())
        {
          CoveredAutoSymbolRow rowData = new CoveredAutoSymbolRow();
          rowData.XSetID = dataReader.GetInt32(xsetID);
          rowData.ParentXSetID = dataReader.GetNullableInt32(parentXSetID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          rowData.CovCd = dataReader.GetDefaultableString(covCd);
          rowData.EffDt = dataReader.GetNullableDateTime(effDt);
          rowData.SymbolCd = dataReader.GetDefaultableString(symbolCd);
          
          existingXSetData.Add(rowData);
        }
      }
      // No matching rows yields an empty table rather than null.
      return existingXSetData;
    }
  }
}
