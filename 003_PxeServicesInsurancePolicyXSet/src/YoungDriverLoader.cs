/*
 * Loads the XSETYoungDriver rows for one XSet header into an XSetTable of YoungDriverRow. Load
 * sends a header-filtered query through the supplied CDatabase, resolves each selected column's
 * ordinal once, and then builds one YoungDriverRow per row read. It appends each row to the table
 * it returns.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// This overrides the shared loader base like its sibling loaders, but its rows link to other
    /// records through ParentXSETID rather than a RefXSetID column.
    /// </summary>
    public class YoungDriverLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// When the header has no young-driver rows the loop body never executes, and the caller
        /// receives an empty table rather than null.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var youngDrivers = new XSetTable<YoungDriverRow>();

            // Thirty columns are selected; each needs a matching GetOrdinal call and initializer
            // entry, so the three lists must be edited together.
            var cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, Make, Model, ModelYr, DrivingYrs, DrivingMonths, OwnOrPurchaseInd, ResdWithParentsInd, AttendSchoolInd, MaxGradeCompleted, HighSchoolGradeAvg, CollegeGradeAvg, ExpelledEtcInd, DrvTrainingCd, ParentLimitationsInd, AllowOthersInd, DistOWToSchool, DaysDrvPWToSchool, DistOWToWork, DaysDrvPWToWork, ModifiedSEInd, DeclinedCNRInd, LicenseSRInd, TicketReceivedInd, InAccInd, ArrestedDetainedInd, SignatureInd, SignedDt
                FROM XSETYoungDriver
                WHERE XSETHeaderID = @XSETHeaderID");

            // Binding the header ID as an Int parameter keeps it out of the command text.
            SqlParameter xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParam.Value = xsetHeaderID;

            // The using block releases the reader both on normal completion and when a getter
            // throws; in that case the partly filled table is abandoned.
            using (var reader = database.ExecuteReader(cmd))
            {
                // Ordinals are fetched once so the per-row reads below go by index. Note that
                // accIndIndex holds the ordinal of the InAccInd column.
                var xsetIDIndex = reader.GetOrdinal("XSetID");
                var parentXsetIDIndex = reader.GetOrdinal("ParentXSETID");
                var linkIndIndex = reader.GetOrdinal("LinkInd");
                var makeIndex = reader.GetOrdinal("Make");
                var modelIndex = reader.GetOrdinal("Model");
                var modelYrIndex = reader.GetOrdinal("ModelYr");
                var drivingYrsIndex = reader.GetOrdinal("DrivingYrs");
                var drivingMonthsIndex = reader.GetOrdinal("DrivingMonths");
                var ownOrPurchaseIndIndex = reader.GetOrdinal("OwnOrPurchaseInd");
                var resdWithParentsIndIndex = reader.GetOrdinal("ResdWithParentsInd");
                var attendSchoolIndIndex = reader.GetOrdinal("AttendSchoolInd");
                var maxGradeCompletedIndex = reader.GetOrdinal("MaxGradeCompleted");
                var highSchoolGradeAvgIndex = reader.GetOrdinal("HighSchoolGradeAvg");
                var collegeGradeAvgIndex = reader.GetOrdinal("CollegeGradeAvg");
                var expelledEtcIndIndex = reader.GetOrdinal("ExpelledEtcInd");
                var drvTrainingCdIndex = reader.GetOrdinal("DrvTrainingCd");
                var parentLimitationsIndIndex = reader.GetOrdinal("ParentLimitationsInd");
                var allowOthersIndIndex = reader.GetOrdinal("AllowOthersInd");
                var distOwToSchoolIndex = reader.GetOrdinal("DistOWToSchool");
                var daysDrvPwToSchoolIndex = reader.GetOrdinal("DaysDrvPWToSchool");
                var distOwToWorkIndex = reader.GetOrdinal("DistOWToWork");
                var daysDrvPwToWorkIndex = reader.GetOrdinal("DaysDrvPWToWork");
                var modifiedSeIndIndex = reader.GetOrdinal("ModifiedSEInd");
                var declinedCnrIndIndex = reader.GetOrdinal("DeclinedCNRInd");
                var licenseSrIndIndex = reader.GetOrdinal("LicenseSRInd");
                var ticketReceivedIndIndex = reader.GetOrdinal("TicketReceivedInd");
                var accIndIndex = reader.GetOrdinal("InAccInd");
                var arrestedDetainedIndIndex = reader.GetOrdinal("ArrestedDetainedInd");
                var signatureIndIndex = reader.GetOrdinal("SignatureInd");
                var signedDtIndex = reader.GetOrdinal("SignedDt");
                
                // One YoungDriverRow is created per database row, with no filtering; duplicates in
                // the table would come through unchanged.
                while (reader.Read())
                {
                    // The getters follow the property types. XSetID is the only value read with
                    // plain GetInt32, so it is required. DrivingYrs, DrivingMonths and the four
                    // distance and days-per-week columns are read as nullable bytes, ModelYr as a
                    // nullable int, and SignedDt as a nullable DateTime. Grades and indicators
                    // stay strings. The trailing comma after SignedDt is legal in a C# object
                    // initializer.
                    var youngDriver = new YoungDriverRow
                    {
                        XSetID = reader.GetInt32(xsetIDIndex),
                        ParentXSETID = reader.GetNullableInt32(parentXsetIDIndex),
                        LinkInd = reader.GetNullableInt32(linkIndIndex),
                        Make = reader.GetDefaultableString(makeIndex),
                        Model = reader.GetDefaultableString(modelIndex),
                        ModelYr = reader.GetNullableInt32(modelYrIndex),
                        DrivingYrs = reader.GetNullableByte(drivingYrsIndex),
                        DrivingMonths = reader.GetNullableByte(drivingMonthsIndex),
                        OwnOrPurchaseInd = reader.GetDefaultableString(ownOrPurchaseIndIndex),
                        ResdWithParentsInd = reader.GetDefaultableString(resdWithParentsIndIndex),
                        AttendSchoolInd = reader.GetDefaultableString(attendSchoolIndIndex),
                        MaxGradeCompleted = reader.GetDefaultableString(maxGradeCompletedIndex),
                        HighSchoolGradeAvg = reader.GetDefaultableString(highSchoolGradeAvgIndex),
                        CollegeGradeAvg = reader.GetDefaultableString(collegeGradeAvgIndex),
                        ExpelledEtcInd = reader.GetDefaultableString(expelledEtcIndIndex),
                        DrvTrainingCd = reader.GetDefaultableString(drvTrainingCdIndex),
                        ParentLimitationsInd = reader.GetDefaultableString(parentLimitationsIndIndex),
                        AllowOthersInd = reader.GetDefaultableString(allowOthersIndIndex),
                        DistOWToSchool = reader.GetNullableByte(distOwToSchoolIndex),
                        DaysDrvPWToSchool = reader.GetNullableByte(daysDrvPwToSchoolIndex),
                        DistOWToWork = reader.GetNullableByte(distOwToWorkIndex),
                        DaysDrvPWToWork = reader.GetNullableByte(daysDrvPwToWorkIndex),
                        ModifiedSEInd = reader.GetDefaultableString(modifiedSeIndIndex),
                        DeclinedCNRInd = reader.GetDefaultableString(declinedCnrIndIndex),
                        LicenseSRInd = reader.GetDefaultableString(licenseSrIndIndex),
                        TicketReceivedInd = reader.GetDefaultableString(ticketReceivedIndIndex),
                        InAccInd = reader.GetDefaultableString(accIndIndex),
                        ArrestedDetainedInd = reader.GetDefaultableString(arrestedDetainedIndIndex),
                        SignatureInd = reader.GetDefaultableString(signatureIndIndex),
                        SignedDt = reader.GetNullableDateTime(signedDtIndex),
                    };

                    // Rows are added in reader order; without an ORDER BY in the query, that order
                    // is whatever the database returns.
                    youngDrivers.Add(youngDriver);
                }
            }

            return youngDrivers;
        }
    }
}
