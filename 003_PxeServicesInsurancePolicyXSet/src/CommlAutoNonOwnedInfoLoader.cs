/*
 * Loads every XSETCommlAutoNonOwnedInfo row for one XSet header into a typed XSetTable and returns
 * it through the XSetTableLoaderBase.Load override. Load binds the header ID as a parameter and
 * runs the query through the supplied CDatabase. It resolves each column's ordinal once, then
 * copies every reader row into a new CommlAutoNonOwnedInfoRow. The loader keeps no state between
 * calls.
 */
using System.Data.SqlClient;
using System.Data;
using SISNetUtilities;
using System.ServiceModel;
using PhxCompS;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CommlAutoNonOwnedInfoLoader : XSetTableLoaderBase
  {
    public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
    {
      // The table is created before the query runs, so a header with no matching rows yields an
      // empty table rather than null.
      XSetTable<CommlAutoNonOwnedInfoRow> rows = new XSetTable<CommlAutoNonOwnedInfoRow>();

      SqlCommand commlAutoNonOwnedInfoCmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, IndividualLFEInd, IndividualLFVInd, SocialServiceAgencyInd
                FROM XSETCommlAutoNonOwnedInfo
                WHERE XSETHeaderID = @XSETHeaderID");

      SqlParameter xsetHeaderIDParm = commlAutoNonOwnedInfoCmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParm.Value = xsetHeaderID;

      using (IDataReader dataReader = database.ExecuteReader(commlAutoNonOwnedInfoCmd))
      {
        // Ordinals are resolved once, outside the loop, so name lookup is not repeated per row; a
        // name missing from the SELECT list fails here, before any row is mapped.
        int XSetIDOrdinal = dataReader.GetOrdinal("XSetID");
        int ParentXSETIDOrdinal = dataReader.GetOrdinal("ParentXSETID");
        int LinkIndOrdinal = dataReader.GetOrdinal("LinkInd");
        int IndividualLFEIndOrdinal = dataReader.GetOrdinal("IndividualLFEInd");
        int IndividualLFVIndOrdinal = dataReader.GetOrdinal("IndividualLFVInd");
        int SocialServiceAgencyIndOrdinal = dataReader.GetOrdinal("SocialServiceAgencyInd");

        while (dataReader.Read())
        {
          CommlAutoNonOwnedInfoRow row = new CommlAutoNonOwnedInfoRow();

          // XSetID is the only column read with the plain IDataReader.GetInt32 instead of a
          // Nullable or Defaultable helper, so a NULL there gets no handling in this method.
          row.XSetID = dataReader.GetInt32(XSetIDOrdinal);
          row.ParentXSETID = dataReader.GetNullableInt32(ParentXSETIDOrdinal);
          row.LinkInd = dataReader.GetNullableInt32(LinkIndOrdinal);
          row.IndividualLFEInd = dataReader.GetDefaultableString(IndividualLFEIndOrdinal);
          row.IndividualLFVInd = dataReader.GetDefaultableString(IndividualLFVIndOrdinal);
          row.SocialServiceAgencyInd = dataReader.GetDefaultableString(SocialServiceAgencyIndOrdinal);

          rows.Add(row);
        }
      }

      return rows;
    }
  }
}
