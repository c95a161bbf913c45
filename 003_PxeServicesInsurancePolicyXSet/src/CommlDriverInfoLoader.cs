/*
 * Loads the XSETCommlDriverInfo rows for one XSet header into CommlDriverInfoRow objects. The flow
 * is the same fixed sequence used throughout: a parameterized SELECT, execution through CDatabase,
 * one ordinal lookup per column, then field-by-field mapping in a read loop. Each driver row
 * carries two separate links to other XSet rows, RefXSETID and PKGRefXSETID. It also carries
 * counts, a hire date and two 16-bit fields.
 */
using System.Data.SqlClient;
using System.Data;
using SISNetUtilities;
using System.ServiceModel;
using PhxCompS;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CommlDriverInfoLoader : XSetTableLoaderBase
  {
    public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
    {
      // Created first, so a header with no drivers returns an empty table rather than null.
      XSetTable<CommlDriverInfoRow> rows = new XSetTable<CommlDriverInfoRow>();

      // The 18 names here must match the ordinal lookups below one for one; a name present only
      // below makes GetOrdinal fail before any row is read.
      SqlCommand commlDriverInfoCmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, HiredDt, SurchargeFac, CommlExperience, DriveOtherCarInd, WidenedPIPAppliesInd, ExcludedInd, ClsCd, AgencyDrvNo, CompanyDrvNo, FixedId, IntlDrvLic, VehPrincipalDrv, TerminalNo, UsePct
                FROM XSETCommlDriverInfo
                WHERE XSETHeaderID = @XSETHeaderID");

      SqlParameter xsetHeaderIDParm = commlDriverInfoCmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParm.Value = xsetHeaderID;

      using (IDataReader dataReader = database.ExecuteReader(commlDriverInfoCmd))
      {
        int XSetIDOrdinal = dataReader.GetOrdinal("XSetID");
        // RefXSETID and PKGRefXSETID are separate references; this loader resolves neither, it
        // only copies the IDs.
        int RefXSETIDOrdinal = dataReader.GetOrdinal("RefXSETID");
        int LinkIndOrdinal = dataReader.GetOrdinal("LinkInd");
        int PKGRefXSETIDOrdinal = dataReader.GetOrdinal("PKGRefXSETID");
        int HiredDtOrdinal = dataReader.GetOrdinal("HiredDt");
        int SurchargeFacOrdinal = dataReader.GetOrdinal("SurchargeFac");
        int CommlExperienceOrdinal = dataReader.GetOrdinal("CommlExperience");
        int DriveOtherCarIndOrdinal = dataReader.GetOrdinal("DriveOtherCarInd");
        int WidenedPIPAppliesIndOrdinal = dataReader.GetOrdinal("WidenedPIPAppliesInd");
        int ExcludedIndOrdinal = dataReader.GetOrdinal("ExcludedInd");
        int ClsCdOrdinal = dataReader.GetOrdinal("ClsCd");
        int AgencyDrvNoOrdinal = dataReader.GetOrdinal("AgencyDrvNo");
        int CompanyDrvNoOrdinal = dataReader.GetOrdinal("CompanyDrvNo");
        int FixedIdOrdinal = dataReader.GetOrdinal("FixedId");
        int IntlDrvLicOrdinal = dataReader.GetOrdinal("IntlDrvLic");
        int VehPrincipalDrvOrdinal = dataReader.GetOrdinal("VehPrincipalDrv");
        int TerminalNoOrdinal = dataReader.GetOrdinal("TerminalNo");
        int UsePctOrdinal = dataReader.GetOrdinal("UsePct");

        while (dataReader.Read())
        {
          CommlDriverInfoRow row = new CommlDriverInfoRow();

          // XSetID is read without a null helper; the remaining 17 columns all use one.
          row.XSetID = dataReader.GetInt32(XSetIDOrdinal);
          row.RefXSETID = dataReader.GetNullableInt32(RefXSETIDOrdinal);
          row.LinkInd = dataReader.GetNullableInt32(LinkIndOrdinal);
          // PKGRefXSETID is nullable, so a driver row may have no package reference.
          row.PKGRefXSETID = dataReader.GetNullableInt32(PKGRefXSETIDOrdinal);
          // HiredDt is the only date on the row, read as a nullable DateTime.
          row.HiredDt = dataReader.GetNullableDateTime(HiredDtOrdinal);
          // SurchargeFac and CommlExperience are read as nullable 32-bit integers.
          row.SurchargeFac = dataReader.GetNullableInt32(SurchargeFacOrdinal);
          row.CommlExperience = dataReader.GetNullableInt32(CommlExperienceOrdinal);
          row.DriveOtherCarInd = dataReader.GetDefaultableString(DriveOtherCarIndOrdinal);
          row.WidenedPIPAppliesInd = dataReader.GetDefaultableString(WidenedPIPAppliesIndOrdinal);
          row.ExcludedInd = dataReader.GetDefaultableString(ExcludedIndOrdinal);
          row.ClsCd = dataReader.GetDefaultableString(ClsCdOrdinal);
          // AgencyDrvNo and CompanyDrvNo are independent nullable integers; FixedId, read next, is
          // a string.
          row.AgencyDrvNo = dataReader.GetNullableInt32(AgencyDrvNoOrdinal);
          row.CompanyDrvNo = dataReader.GetNullableInt32(CompanyDrvNoOrdinal);
          row.FixedId = dataReader.GetDefaultableString(FixedIdOrdinal);
          row.IntlDrvLic = dataReader.GetDefaultableString(IntlDrvLicOrdinal);
          row.VehPrincipalDrv = dataReader.GetNullableInt32(VehPrincipalDrvOrdinal);
          // TerminalNo and UsePct are the only 16-bit reads here. A stored UsePct of 75, for
          // example, becomes the short 75; no scaling is applied.
          row.TerminalNo = dataReader.GetNullableInt16(TerminalNoOrdinal);
          row.UsePct = dataReader.GetNullableInt16(UsePctOrdinal);

          // Rows are added in the order the reader returns them; the query has no ORDER BY.
          rows.Add(row);
        }
      }

      return rows;
    }
  }
}
