/*
 * Reads every XSETEmployeeInfo row belonging to one XSet header and turns each into an
 * EmployeeInfoRow inside a typed XSetTable. Load builds a parameterized SELECT and runs it through
 * the supplied CDatabase. It resolves all column ordinals once from the reader, then walks the
 * result set, copying each column into the matching row property with a getter chosen for that
 * column's type. Only XSetID is read with a non-nullable getter; every other column goes through a
 * nullable or defaultable helper. The reader is disposed by a using block, and the filled table is
 * returned, empty if the header has no rows.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using PxeServices;
    using SISNetUtilities;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// The loader holds no fields, so each Load call is independent and works only from its
    /// arguments.
    /// </summary>
    public class EmployeeInfoLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// xsetHeaderID is the only filter, so rows for every XSet under that header come back
        /// together in whatever order the database yields.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The table is created before the query, so a header with no matching rows still
            // yields an empty table rather than null.
            XSetTable<EmployeeInfoRow> table = new XSetTable<EmployeeInfoRow>();

            //
            // Load rows from database
            //
            var command = new SqlCommand(
@"SELECT XSetID, RefXSETID, LinkInd, HiredDt, HiredStateCd, EmpStatusCd, OccupationDesc, NumDependents, Rate, RateFreq, AvgWeeklyAmt, FullPayInd, SalaryContinuedInd, OverTimeInd, NonOTHPWeek, MealsInd, NumMeals, RoomInd, NumDays, TipsInd, AvgTipAmt, StartTime, HrPerDay, HrPerWeek, DaysPerWeek, StdStartTime, StdHrPerDay, StdHrPerWeek, StdDaysPerWeek, NumWeeksLastYr, GrsEarningLastYr, NumHrLastYr, HrPTWeek, PartTimeWorkersInd, NumPTWorkers, NumFTWorkers
                FROM XSETEmployeeInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            // Binding the id as a typed Int parameter keeps it out of the SQL text; the name must
            // match @XSETHeaderID in the WHERE clause or the statement fails for an undeclared
            // variable.
            var idParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            idParam.Value = xsetHeaderID;

            // The using block disposes the reader even if a getter throws partway through the
            // loop.
            using (var r = database.ExecuteReader(command))
            {
                // Ordinals are looked up once, before the first Read, and reused for every row
                // instead of matching names per row. Each name must appear in the SELECT list
                // above, so dropping or renaming a column there makes GetOrdinal throw before any
                // row is read.
                int xsetID                      = r.GetOrdinal("XSetID");
                int refXsetID                   = r.GetOrdinal("RefXSETID");
                int linkInd                     = r.GetOrdinal("LinkInd");
                int hiredDt                     = r.GetOrdinal("HiredDt");
                int hiredStateCd                = r.GetOrdinal("HiredStateCd");
                int empStatusCd                 = r.GetOrdinal("EmpStatusCd");
                int occupationDesc              = r.GetOrdinal("OccupationDesc");
                int numDependents               = r.GetOrdinal("NumDependents");
                int rate                        = r.GetOrdinal("Rate");
                int rateFreq                    = r.GetOrdinal("RateFreq");
                int avgWeeklyAmt                = r.GetOrdinal("AvgWeeklyAmt");
                int fullPayInd                  = r.GetOrdinal("FullPayInd");
                int salaryContinuedInd          = r.GetOrdinal("SalaryContinuedInd");
                int overTimeInd                 = r.GetOrdinal("OverTimeInd");
                int nonOTHPWeek                 = r.GetOrdinal("NonOTHPWeek");
                int mealsInd                    = r.GetOrdinal("MealsInd");
                int numMeals                    = r.GetOrdinal("NumMeals");
                int roomInd                     = r.GetOrdinal("RoomInd");
                int numDays                     = r.GetOrdinal("NumDays");
                int tipsInd                     = r.GetOrdinal("TipsInd");
                int avgTipAmt                   = r.GetOrdinal("AvgTipAmt");
                int startTime                   = r.GetOrdinal("StartTime");
                int hrPerDay                    = r.GetOrdinal("HrPerDay");
                int hrPerWeek                   = r.GetOrdinal("HrPerWeek");
                int daysPerWeek                 = r.GetOrdinal("DaysPerWeek");
                int stdStartTime                = r.GetOrdinal("StdStartTime");
                int stdHrPerDay                 = r.GetOrdinal("StdHrPerDay");
                int stdHrPerWeek                = r.GetOrdinal("StdHrPerWeek");
                int stdDaysPerWeek              = r.GetOrdinal("StdDaysPerWeek");
                int numWeeksLastYr              = r.GetOrdinal("NumWeeksLastYr");
                int grsEarningLastYr            = r.GetOrdinal("GrsEarningLastYr");
                int numHrLastYr                 = r.GetOrdinal("NumHrLastYr");
                int hrPTWeek                    = r.GetOrdinal("HrPTWeek");
                int partTimeWorkersInd          = r.GetOrdinal("PartTimeWorkersInd");
                int numPTWorkers                = r.GetOrdinal("NumPTWorkers");
                int numFTWorkers                = r.GetOrdinal("NumFTWorkers");

                // Each Read advances one record; when it returns false the loop ends, so an empty
                // result simply skips the body.
                while (r.Read())
                {
                    var row = new EmployeeInfoRow();
                    // XSetID uses the plain GetInt32, so the code expects it never to be NULL; a
                    // NULL here makes the getter throw and aborts the whole load.
                    row.XSetID                  = r.GetInt32(xsetID);
                    row.RefXSETID               = r.GetNullableInt32(refXsetID);
                    row.LinkInd                 = r.GetNullableInt32(linkInd);
                    row.HiredDt                 = r.GetNullableDateTime(hiredDt);
                    row.HiredStateCd            = r.GetDefaultableString(hiredStateCd);
                    row.EmpStatusCd             = r.GetDefaultableString(empStatusCd);
                    row.OccupationDesc          = r.GetDefaultableString(occupationDesc);
                    row.NumDependents           = r.GetNullableInt32(numDependents);
                    // Rate, AvgWeeklyAmt and AvgTipAmt are read as decimals, while the hour, day
                    // and count columns use Int32; each getter must agree with its column's
                    // database type.
                    row.Rate                    = r.GetNullableDecimal(rate);
                    row.RateFreq                = r.GetDefaultableString(rateFreq);
                    row.AvgWeeklyAmt            = r.GetNullableDecimal(avgWeeklyAmt);
                    row.FullPayInd              = r.GetDefaultableString(fullPayInd);
                    row.SalaryContinuedInd      = r.GetDefaultableString(salaryContinuedInd);
                    row.OverTimeInd             = r.GetDefaultableString(overTimeInd);
                    row.NonOTHPWeek             = r.GetNullableInt32(nonOTHPWeek);
                    row.MealsInd                = r.GetDefaultableString(mealsInd);
                    row.NumMeals                = r.GetNullableInt32(numMeals);
                    row.RoomInd                 = r.GetDefaultableString(roomInd);
                    row.NumDays                 = r.GetNullableInt32(numDays);
                    row.TipsInd                 = r.GetDefaultableString(tipsInd);
                    row.AvgTipAmt               = r.GetNullableDecimal(avgTipAmt);
                    row.StartTime               = r.GetNullableInt32(startTime);
                    row.HrPerDay                = r.GetNullableInt32(hrPerDay);
                    row.HrPerWeek               = r.GetNullableInt32(hrPerWeek);
                    row.DaysPerWeek             = r.GetNullableInt32(daysPerWeek);
                    row.StdStartTime            = r.GetNullableInt32(stdStartTime);
                    row.StdHrPerDay             = r.GetNullableInt32(stdHrPerDay);
                    row.StdHrPerWeek            = r.GetNullableInt32(stdHrPerWeek);
                    row.StdDaysPerWeek          = r.GetNullableInt32(stdDaysPerWeek);
                    row.NumWeeksLastYr          = r.GetNullableInt32(numWeeksLastYr);
                    // GrsEarningLastYr is read with the Int32 getter, unlike the decimal amounts
                    // above, so the column and the row property must stay integral for this line
                    // to succeed.
                    row.GrsEarningLastYr        = r.GetNullableInt32(grsEarningLastYr);
                    row.NumHrLastYr             = r.GetNullableInt32(numHrLastYr);
                    row.HrPTWeek                = r.GetNullableInt32(hrPTWeek);
                    row.PartTimeWorkersInd      = r.GetDefaultableString(partTimeWorkersInd);
                    row.NumPTWorkers            = r.GetNullableInt32(numPTWorkers);
                    row.NumFTWorkers            = r.GetNullableInt32(numFTWorkers);
                    
                    // The row is added only after every property is set, so a getter failure never
                    // leaves a half-filled row in the table.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
