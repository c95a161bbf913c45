/*
 * Reads XSETExcessUnderlyingInfo rows for one XSet header into ExcessUnderlyingInfoRow objects
 * inside an XSetTable. After binding the header id and running the query, Load resolves all
 * twenty-six column ordinals once. For each record it copies three nullable integer columns,
 * eighteen code and indicator strings and four dates, along with XSetID, into a new row before
 * appending it. Only XSetID is read as a required integer. A using block releases the reader, and
 * the table comes back empty if nothing matches.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using PxeServices;
    using SISNetUtilities;
    using System.Data;
    using System.Data.SqlClient;

    public class ExcessUnderlyingInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The table is created before the query, so an unmatched header still returns a table,
            // not null.
            XSetTable<ExcessUnderlyingInfoRow> table = new XSetTable<ExcessUnderlyingInfoRow>();

            //
            // Load rows from database
            //
            var command = new SqlCommand(
@"SELECT XSetID, LinkInd, RefXSETID, PKGRefXSETID, DefenseCostCd, PrevCovExclusionInd, TailCovInd, AutoSymbol1Ind, GLPolicyFormatCd, AircraftLiabCd, AirPassengerLiabCd, AddInterestCd, CareCustodyControlCd, EmpBenefitLiabCd, ForeignLiabTravelCd, GarageKeepersLiabCd, IncidentalMMCd, LiquorLiabCd, PollutionLiabCd, ProfLiabCd, VendorsLiabCd, WatercraftLiabCd, GLFrmEditionDt, CurRetroDt, UCMEntryDt, TailEffDt
                FROM XSETExcessUnderlyingInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header id is the sole query input and is bound as a typed Int parameter rather
            // than concatenated into the SQL.
            var idParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            idParam.Value = xsetHeaderID;

            // Everything that touches the reader stays inside this using block, so the reader is
            // disposed both on normal exit and when a getter throws.
            using (var r = database.ExecuteReader(command))
            {
                // Twenty-six ordinals are resolved once by name; a name absent from the SELECT
                // list makes GetOrdinal throw before any row is read, so the query text and this
                // list must change together.
                int xsetID                      = r.GetOrdinal("XSetID");
                int linkInd                     = r.GetOrdinal("LinkInd");
                int refXSETID                   = r.GetOrdinal("RefXSETID");
                int pKGRefXSETID                = r.GetOrdinal("PKGRefXSETID");
                int defenseCostCd               = r.GetOrdinal("DefenseCostCd");
                int prevCovExclusionInd         = r.GetOrdinal("PrevCovExclusionInd");
                int tailCovInd                  = r.GetOrdinal("TailCovInd");
                int autoSymbol1Ind              = r.GetOrdinal("AutoSymbol1Ind");
                int gLPolicyFormatCd            = r.GetOrdinal("GLPolicyFormatCd");
                int aircraftLiabCd              = r.GetOrdinal("AircraftLiabCd");
                int airPassengerLiabCd          = r.GetOrdinal("AirPassengerLiabCd");
                int addInterestCd               = r.GetOrdinal("AddInterestCd");
                int careCustodyControlCd        = r.GetOrdinal("CareCustodyControlCd");
                int empBenefitLiabCd            = r.GetOrdinal("EmpBenefitLiabCd");
                int foreignLiabTravelCd         = r.GetOrdinal("ForeignLiabTravelCd");
                int garageKeepersLiabCd         = r.GetOrdinal("GarageKeepersLiabCd");
                int incidentalMMCd              = r.GetOrdinal("IncidentalMMCd");
                int liquorLiabCd                = r.GetOrdinal("LiquorLiabCd");
                int pollutionLiabCd             = r.GetOrdinal("PollutionLiabCd");
                int profLiabCd                  = r.GetOrdinal("ProfLiabCd");
                int vendorsLiabCd               = r.GetOrdinal("VendorsLiabCd");
                int watercraftLiabCd            = r.GetOrdinal("WatercraftLiabCd");
                int gLFrmEditionDt              = r.GetOrdinal("GLFrmEditionDt");
                int curRetroDt                  = r.GetOrdinal("CurRetroDt");
                int uCMEntryDt                  = r.GetOrdinal("UCMEntryDt");
                int tailEffDt                   = r.GetOrdinal("TailEffDt");

                // Each pass builds and fills one row; when Read returns false, including on an
                // empty result, the loop ends and the table is returned as filled.
                while (r.Read())
                {
                    var row = new ExcessUnderlyingInfoRow();
                    // XSetID is read with the non-nullable GetInt32, so a NULL there throws and
                    // aborts the whole load.
                    row.XSetID                  = r.GetInt32(xsetID);
                    row.LinkInd                 = r.GetNullableInt32(linkInd);
                    row.RefXSETID               = r.GetNullableInt32(refXSETID);
                    row.PKGRefXSETID            = r.GetNullableInt32(pKGRefXSETID);
                    // All eighteen code and indicator columns, Ind and Cd alike, are read through
                    // GetDefaultableString.
                    row.DefenseCostCd           = r.GetDefaultableString(defenseCostCd);
                    row.PrevCovExclusionInd     = r.GetDefaultableString(prevCovExclusionInd);
                    row.TailCovInd              = r.GetDefaultableString(tailCovInd);
                    row.AutoSymbol1Ind          = r.GetDefaultableString(autoSymbol1Ind);
                    row.GLPolicyFormatCd        = r.GetDefaultableString(gLPolicyFormatCd);
                    row.AircraftLiabCd          = r.GetDefaultableString(aircraftLiabCd);
                    row.AirPassengerLiabCd      = r.GetDefaultableString(airPassengerLiabCd);
                    row.AddInterestCd           = r.GetDefaultableString(addInterestCd);
                    row.CareCustodyControlCd    = r.GetDefaultableString(careCustodyControlCd);
                    row.EmpBenefitLiabCd        = r.GetDefaultableString(empBenefitLiabCd);
                    row.ForeignLiabTravelCd     = r.GetDefaultableString(foreignLiabTravelCd);
                    row.GarageKeepersLiabCd     = r.GetDefaultableString(garageKeepersLiabCd);
                    row.IncidentalMMCd          = r.GetDefaultableString(incidentalMMCd);
                    row.LiquorLiabCd            = r.GetDefaultableString(liquorLiabCd);
                    row.PollutionLiabCd         = r.GetDefaultableString(pollutionLiabCd);
                    row.ProfLiabCd              = r.GetDefaultableString(profLiabCd);
                    row.VendorsLiabCd           = r.GetDefaultableString(vendorsLiabCd);
                    row.WatercraftLiabCd        = r.GetDefaultableString(watercraftLiabCd);
                    // The four date columns use the nullable DateTime getter, the same one
                    // EmployeeInfoLoader uses for HiredDt; each of these columns must be a date
                    // type for the getter to succeed.
                    row.GLFrmEditionDt          = r.GetNullableDateTime(gLFrmEditionDt);
                    row.CurRetroDt              = r.GetNullableDateTime(curRetroDt);
                    row.UCMEntryDt              = r.GetNullableDateTime(uCMEntryDt);
                    row.TailEffDt               = r.GetNullableDateTime(tailEffDt);
                    
                    // The row is appended only after all twenty-six columns are copied, so the
                    // table never holds a partly filled row.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
