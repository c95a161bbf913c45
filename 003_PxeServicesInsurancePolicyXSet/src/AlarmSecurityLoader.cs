/*
 * Loads the XSETAlarmSecurity rows for one XSet header into an XSetTable of AlarmSecurityRow
 * objects. It is the widest of these loaders: the SELECT names 40 columns, and each one's ordinal
 * is resolved once before the loop. Each reader row is then copied field by field into a new
 * AlarmSecurityRow, which is appended in reader order. The row carries RefXSETID instead of a
 * parent ID. Most fields are text read through GetDefaultableString, while the integer, date and
 * decimal columns go through their nullable helpers.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class AlarmSecurityLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The table is filled only inside the reader loop, so a header with no alarm rows
            // returns it empty.
            var results = new XSetTable<AlarmSecurityRow>();

            // The column list here, the GetOrdinal names below and the row assignments must stay
            // in step; a column dropped from the SELECT but still looked up makes GetOrdinal
            // throw.
            const string sql = 
                @"SELECT XSetID, RefXSETID, LinkInd, AlarmDescCd, AlarmTcd, BulletRETcd, CentralStationInd, ULCertExpDt, DtsOnSurvInd, LineSecurityInd, LocalGongInd, MaintContractInd, MonitoredSurvInd, NumGuards, NumWatchPersons, FireProtCd, PoliceFireConnCd, ProtClsGradeCd, ProtExtentCd, RecordedSurvInd, RecordingArchivedInd, RecordingDuration, RemoteSurvInd, RemoteSurvTcd, ULCertNo, WatchPersonsFacCd, WithKeysInd, AlarmCovAreaCd, ULCertIssueDt, NumHoldUpButtons, AccessibleOPDesc, OtherDesc, PremisesEPCd, InstalledBy, BuildingSection, FireContentsRt, RespondingCompany, Manufacturer, SeqNo, InstallationTCd
                FROM XSETAlarmSecurity
                WHERE XSETHeaderID = @XSETHeaderID";
            // The query is built without a connection of its own and is run by
            // database.ExecuteReader.
            var cmd = new SqlCommand(sql);
            // The header ID is bound as a typed Int parameter instead of being concatenated into
            // the SQL.
            SqlParameter headerIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIDParam.Value = xsetHeaderID;

            // The reader is disposed when the using block ends, including when a cast or read
            // inside the loop throws; the partly built table is then lost along with the
            // exception.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // All 40 ordinals are resolved from the result schema before Read, so each row
                // below indexes by position, and a missing name fails even when no rows match.
                int xsetIDCol = reader.GetOrdinal("XSetID"); 
                int refXSETIDCol = reader.GetOrdinal("RefXSETID"); 
                int linkIndCol = reader.GetOrdinal("LinkInd"); 
                int alarmDescCdCol = reader.GetOrdinal("AlarmDescCd"); 
                int alarmTcdCol = reader.GetOrdinal("AlarmTcd"); 
                int bulletRETcdCol = reader.GetOrdinal("BulletRETcd"); 
                int centralStationIndCol = reader.GetOrdinal("CentralStationInd"); 
                int uLCertExpDtCol = reader.GetOrdinal("ULCertExpDt"); 
                int dtsOnSurvIndCol = reader.GetOrdinal("DtsOnSurvInd"); 
                int lineSecurityIndCol = reader.GetOrdinal("LineSecurityInd"); 
                int localGongIndCol = reader.GetOrdinal("LocalGongInd"); 
                int maintContractIndCol = reader.GetOrdinal("MaintContractInd"); 
                int monitoredSurvIndCol = reader.GetOrdinal("MonitoredSurvInd"); 
                int numGuardsCol = reader.GetOrdinal("NumGuards"); 
                int numWatchPersonsCol = reader.GetOrdinal("NumWatchPersons"); 
                int fireProtCdCol = reader.GetOrdinal("FireProtCd"); 
                int policeFireConnCdCol = reader.GetOrdinal("PoliceFireConnCd"); 
                int protClsGradeCdCol = reader.GetOrdinal("ProtClsGradeCd"); 
                int protExtentCdCol = reader.GetOrdinal("ProtExtentCd"); 
                int recordedSurvIndCol = reader.GetOrdinal("RecordedSurvInd"); 
                int recordingArchivedIndCol = reader.GetOrdinal("RecordingArchivedInd"); 
                int recordingDurationCol = reader.GetOrdinal("RecordingDuration"); 
                int remoteSurvIndCol = reader.GetOrdinal("RemoteSurvInd"); 
                int remoteSurvTcdCol = reader.GetOrdinal("RemoteSurvTcd"); 
                int uLCertNoCol = reader.GetOrdinal("ULCertNo"); 
                int watchPersonsFacCdCol = reader.GetOrdinal("WatchPersonsFacCd"); 
                int withKeysIndCol = reader.GetOrdinal("WithKeysInd"); 
                int alarmCovAreaCdCol = reader.GetOrdinal("AlarmCovAreaCd"); 
                int uLCertIssueDtCol = reader.GetOrdinal("ULCertIssueDt"); 
                int numHoldUpButtonsCol = reader.GetOrdinal("NumHoldUpButtons"); 
                int accessibleOPDescCol = reader.GetOrdinal("AccessibleOPDesc"); 
                int otherDescCol = reader.GetOrdinal("OtherDesc"); 
                int premisesEPCdCol = reader.GetOrdinal("PremisesEPCd"); 
                int installedByCol = reader.GetOrdinal("InstalledBy"); 
                int buildingSectionCol = reader.GetOrdinal("BuildingSection"); 
                int fireContentsRtCol = reader.GetOrdinal("FireContentsRt"); 
                int respondingCompanyCol = reader.GetOrdinal("RespondingCompany"); 
                int manufacturerCol = reader.GetOrdinal("Manufacturer"); 
                int seqNoCol = reader.GetOrdinal("SeqNo"); 
                int installationTCdCol = reader.GetOrdinal("InstallationTCd"); 
                // Read advances one row per pass and returns false after the last row, which ends
                // the loop; with zero rows the body never runs.
                while (reader.Read())
                {
                    var xset = new AlarmSecurityRow();
                    // Only XSetID is read with plain GetInt32, which throws on NULL, so every
                    // alarm row must carry one.
                    xset.XSetID = reader.GetInt32(xsetIDCol); 
                    // RefXSETID and LinkInd are nullable ints, like the counts NumGuards,
                    // NumWatchPersons, RecordingDuration and NumHoldUpButtons further down.
                    xset.RefXSETID = reader.GetNullableInt32(refXSETIDCol); 
                    xset.LinkInd = reader.GetNullableInt32(linkIndCol); 
                    // From AlarmDescCd onward, text columns use GetDefaultableString and are
                    // interleaved with the typed columns in the same order as the SELECT list.
                    xset.AlarmDescCd = reader.GetDefaultableString(alarmDescCdCol); 
                    xset.AlarmTcd = reader.GetDefaultableString(alarmTcdCol); 
                    xset.BulletRETcd = reader.GetDefaultableString(bulletRETcdCol); 
                    xset.CentralStationInd = reader.GetDefaultableString(centralStationIndCol); 
                    // ULCertExpDt and ULCertIssueDt are the two date columns, both read through
                    // GetNullableDateTime.
                    xset.ULCertExpDt = reader.GetNullableDateTime(uLCertExpDtCol); 
                    xset.DtsOnSurvInd = reader.GetDefaultableString(dtsOnSurvIndCol); 
                    xset.LineSecurityInd = reader.GetDefaultableString(lineSecurityIndCol); 
                    xset.LocalGongInd = reader.GetDefaultableString(localGongIndCol); 
                    xset.MaintContractInd = reader.GetDefaultableString(maintContractIndCol); 
                    xset.MonitoredSurvInd = reader.GetDefaultableString(monitoredSurvIndCol); 
                    xset.NumGuards = reader.GetNullableInt32(numGuardsCol); 
                    xset.NumWatchPersons = reader.GetNullableInt32(numWatchPersonsCol); 
                    xset.FireProtCd = reader.GetDefaultableString(fireProtCdCol); 
                    xset.PoliceFireConnCd = reader.GetDefaultableString(policeFireConnCdCol); 
                    xset.ProtClsGradeCd = reader.GetDefaultableString(protClsGradeCdCol); 
                    xset.ProtExtentCd = reader.GetDefaultableString(protExtentCdCol); 
                    xset.RecordedSurvInd = reader.GetDefaultableString(recordedSurvIndCol); 
                    xset.RecordingArchivedInd = reader.GetDefaultableString(recordingArchivedIndCol); 
                    xset.RecordingDuration = reader.GetNullableInt32(recordingDurationCol); 
                    xset.RemoteSurvInd = reader.GetDefaultableString(remoteSurvIndCol); 
                    xset.RemoteSurvTcd = reader.GetDefaultableString(remoteSurvTcdCol); 
                    xset.ULCertNo = reader.GetDefaultableString(uLCertNoCol); 
                    xset.WatchPersonsFacCd = reader.GetDefaultableString(watchPersonsFacCdCol); 
                    xset.WithKeysInd = reader.GetDefaultableString(withKeysIndCol); 
                    xset.AlarmCovAreaCd = reader.GetDefaultableString(alarmCovAreaCdCol); 
                    xset.ULCertIssueDt = reader.GetNullableDateTime(uLCertIssueDtCol); 
                    xset.NumHoldUpButtons = reader.GetNullableInt32(numHoldUpButtonsCol); 
                    xset.AccessibleOPDesc = reader.GetDefaultableString(accessibleOPDescCol); 
                    xset.OtherDesc = reader.GetDefaultableString(otherDescCol); 
                    xset.PremisesEPCd = reader.GetDefaultableString(premisesEPCdCol); 
                    xset.InstalledBy = reader.GetDefaultableString(installedByCol); 
                    xset.BuildingSection = reader.GetDefaultableString(buildingSectionCol); 
                    // FireContentsRt is the only decimal column in this table.
                    xset.FireContentsRt = reader.GetNullableDecimal(fireContentsRtCol); 
                    xset.RespondingCompany = reader.GetDefaultableString(respondingCompanyCol); 
                    xset.Manufacturer = reader.GetDefaultableString(manufacturerCol); 
                    // SeqNo is read as a nullable 16-bit integer, so its row field is narrower
                    // than the other integer fields here.
                    xset.SeqNo = reader.GetNullableInt16(seqNoCol); 
                    xset.InstallationTCd = reader.GetDefaultableString(installationTCdCol); 
                    results.Add(xset);
                }
            }

            // The typed table is returned as the XSetTableBase declared by the override.
            return results;
        }
    }
}
