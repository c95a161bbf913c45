/*
 * Loads the XSETBaseTerminalDriver rows for one XSet header and returns them as an XSetTable of
 * BaseTerminalDriverRow typed as XSetTableBase. Load binds the header ID to a query and executes
 * it through the supplied CDatabase. It resolves all eighteen column ordinals once, then builds
 * one row per record and appends it. Nothing is shared between calls; each call creates its own
 * command, reader and table.
 */
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class BaseTerminalDriverLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BaseTerminalDriverRow> xsetTable = new XSetTable<BaseTerminalDriverRow>();

            // Every column named here has a matching GetOrdinal call below, so a column added to
            // this list also needs its own ordinal lookup and assignment. No ORDER BY is given, so
            // rows are appended in the order the server returns them.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, TerminalNo, MjrDrivingStateCd, ResdStateCd, HiredDt, SurchargeFac, CommlExperience, DriveOtherCarInd, WidenedPIPAppliesInd, ExcludedInd, ClsCd, AgencyDrvNo, CompanyDrvNo, FixedId, IntlDrvLic, VehPrincipalDrv
                FROM XSETBaseTerminalDriver
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header ID is sent as an Int parameter whose name must match the one in the WHERE
            // clause.
            SqlParameter headerParm = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            headerParm.Value = xsetHeaderID;

            using (System.Data.IDataReader dr = database.ExecuteReader(cmd))
            {
                // Ordinals are resolved once before reading begins. A column absent from the
                // result makes GetOrdinal throw here, before any row is created.
                int colXSetID = dr.GetOrdinal("XSetID");
                int colParentXSETID = dr.GetOrdinal("ParentXSETID");
                int colLinkInd = dr.GetOrdinal("LinkInd");
                int colTerminalNo = dr.GetOrdinal("TerminalNo");
                int colMjrDrivingStateCd = dr.GetOrdinal("MjrDrivingStateCd");
                int colResdStateCd = dr.GetOrdinal("ResdStateCd");
                int colHiredDt = dr.GetOrdinal("HiredDt");
                int colSurchargeFac = dr.GetOrdinal("SurchargeFac");
                int colCommlExperience = dr.GetOrdinal("CommlExperience");
                int colDriveOtherCarInd = dr.GetOrdinal("DriveOtherCarInd");
                int colWidenedPIPAppliesInd = dr.GetOrdinal("WidenedPIPAppliesInd");
                int colExcludedInd = dr.GetOrdinal("ExcludedInd");
                int colClsCd = dr.GetOrdinal("ClsCd");
                int colAgencyDrvNo = dr.GetOrdinal("AgencyDrvNo");
                int colCompanyDrvNo = dr.GetOrdinal("CompanyDrvNo");
                int colFixedId = dr.GetOrdinal("FixedId");
                int colIntlDrvLic = dr.GetOrdinal("IntlDrvLic");
                int colVehPrincipalDrv = dr.GetOrdinal("VehPrincipalDrv");

                while (dr.Read())
                {
                    BaseTerminalDriverRow row = new BaseTerminalDriverRow();
                    // XSetID uses the plain GetInt32, so a NULL in this column cannot be read into
                    // a row.
                    row.XSetID = dr.GetInt32(colXSetID);
                    row.ParentXSETID = dr.GetNullableInt32(colParentXSETID);
                    row.LinkInd = dr.GetNullableInt32(colLinkInd);
                    row.TerminalNo = dr.GetDefaultableString(colTerminalNo);
                    row.MjrDrivingStateCd = dr.GetDefaultableString(colMjrDrivingStateCd);
                    row.ResdStateCd = dr.GetDefaultableString(colResdStateCd);
                    // HiredDt is the only date column in this table.
                    row.HiredDt = dr.GetNullableDateTime(colHiredDt);
                    // SurchargeFac and CommlExperience are read with the Int32 helper, like the
                    // driver numbers further down.
                    row.SurchargeFac = dr.GetNullableInt32(colSurchargeFac);
                    row.CommlExperience = dr.GetNullableInt32(colCommlExperience);
                    row.DriveOtherCarInd = dr.GetDefaultableString(colDriveOtherCarInd);
                    row.WidenedPIPAppliesInd = dr.GetDefaultableString(colWidenedPIPAppliesInd);
                    row.ExcludedInd = dr.GetDefaultableString(colExcludedInd);
                    row.ClsCd = dr.GetDefaultableString(colClsCd);
                    row.AgencyDrvNo = dr.GetNullableInt32(colAgencyDrvNo);
                    row.CompanyDrvNo = dr.GetNullableInt32(colCompanyDrvNo);
                    row.FixedId = dr.GetDefaultableString(colFixedId);
                    row.IntlDrvLic = dr.GetDefaultableString(colIntlDrvLic);
                    row.VehPrincipalDrv = dr.GetNullableInt32(colVehPrincipalDrv);
                    xsetTable.Add(row);
                }
            }

            // When no driver rows exist for the header, the loop is skipped and an empty table is
            // returned.
            return xsetTable;

        }
    }
}
