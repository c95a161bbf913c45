/*
 * Reads every XSETBOECKHSquareFoot row belonging to one XSET header and returns them as a typed
 * XSetTable of BOECKHSquareFootRow objects. Load builds a single parameterized SELECT filtered on
 * XSETHeaderID and runs it through the CDatabase's ExecuteReader. It resolves each column's
 * ordinal once, then copies the 71 columns of each record into a fresh row. Numeric and date
 * columns go through the reader's nullable getters, text columns through GetDefaultableString, and
 * XSetID alone through a plain GetInt32. The SELECT list, the GetOrdinal names and the row
 * assignments have to stay in step, and nothing is kept between calls.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Declares no fields, so each Load call works only from its arguments and one instance can be
    /// reused for any number of headers.
    /// </summary>
    public class BOECKHSquareFootLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Makes one database round trip per call and returns only after the reader has been read
        /// to the end. Any exception from ExecuteReader, Read or a getter leaves the method without
        /// returning a table, so callers never see a partly filled result.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // Created before the query runs, so a header with no matching rows still yields an
            // empty table rather than null.
            var table = new XSetTable<BOECKHSquareFootRow>();

            // The header ID reaches SQL only through @XSETHeaderID, so the command text is the
            // same on every call and the value is never parsed as SQL. There is no ORDER BY, so
            // rows reach the table in whatever order the server returns them, and SQL Server does
            // not guarantee that order.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, IterationNo, ZipCD, InspectionDt, LocMultiplierDt, BaseCostYr, Story10Pct, Story15Pct, Story20Pct, Story25Pct, Story30Pct, TriLevelPct, BiLevelPct, ExtWallCat1Pct, ExtWallCat2Pct, ExtWallCat3Pct, SubstructureTCD, OccupancyTCD, TownRowCd, GroundFlrArea, Perimeter, BaseResdCostAmt, ABRCostAmt, RoofMaterialCD, WoodFoundationInd, UnfinishedArea, FinishedAtticArea, TotalBasementArea, WOBasementArea, FBasementArea, OpenBreezeArea, EnclBreezeArea, OpenPorchTCD, OpenPorchArea, EnclPorchTCD, EnclPorchArea, CoveredStoopArea, CoveredPatioArea, ScreenAlumEnclTCd, ScreenAlumEnclArea, ScreenPoolEnclArea, BalconyArea, DeckArea, NumHearth, NumChimneys, NumPrefabMetal, NumExtraBath, NumHalfBaths, GarageNumCars, GarageArea, GarageTCd, AirCondCD, GarageAdditionArea, TWACategoryCd, TWAStoryCd, TWABasementInd, TWAArea, BuiltInsDesc, BuiltInsAmt, KitchenettePkgNo, AddFeatureCostAmt, LandImproveDesc, LandImproveAmt, MiscFeatTotalCost, TotalABRCostAmt, ConstClsCD, LocMultiplier, TotalReplacementCost, AgentInspectionDt
                FROM XSETBOECKHSquareFoot
                WHERE XSETHeaderID = @XSETHeaderID");

            // Typed as SqlDbType.Int to match the int argument, and any value, including 0 or a
            // negative number, is sent unchanged. For example, a header ID of 42 selects only rows
            // whose XSETHeaderID is 42, and an ID with no rows ends with an empty table.
            SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameterXSETHeaderID.Value = xsetHeaderID;

            // The using block disposes the reader when the block exits, and also when a getter
            // throws partway through a record.
            using (var reader = database.ExecuteReader(command))
            {
                // Ordinals are resolved once, before the first Read, so each record is then read
                // by position rather than by name. GetOrdinal throws if a name is not among the
                // selected columns, so a column dropped from the SELECT fails here before any row
                // is read. XSetID is first in the SELECT list, so its ordinal is 0, and
                // AgentInspectionDt, the 71st column, gets 70.
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int iterationNoOrdinal = reader.GetOrdinal("IterationNo");
                int zipCDOrdinal = reader.GetOrdinal("ZipCD");
                int inspectionDtOrdinal = reader.GetOrdinal("InspectionDt");
                int locMultiplierDtOrdinal = reader.GetOrdinal("LocMultiplierDt");
                int baseCostYrOrdinal = reader.GetOrdinal("BaseCostYr");
                int story10PctOrdinal = reader.GetOrdinal("Story10Pct");
                int story15PctOrdinal = reader.GetOrdinal("Story15Pct");
                int story20PctOrdinal = reader.GetOrdinal("Story20Pct");
                int story25PctOrdinal = reader.GetOrdinal("Story25Pct");
                int story30PctOrdinal = reader.GetOrdinal("Story30Pct");
                int triLevelPctOrdinal = reader.GetOrdinal("TriLevelPct");
                int biLevelPctOrdinal = reader.GetOrdinal("BiLevelPct");
                int extWallCat1PctOrdinal = reader.GetOrdinal("ExtWallCat1Pct");
                int extWallCat2PctOrdinal = reader.GetOrdinal("ExtWallCat2Pct");
                int extWallCat3PctOrdinal = reader.GetOrdinal("ExtWallCat3Pct");
                int substructureTCDOrdinal = reader.GetOrdinal("SubstructureTCD");
                int occupancyTCDOrdinal = reader.GetOrdinal("OccupancyTCD");
                int townRowCdOrdinal = reader.GetOrdinal("TownRowCd");
                int groundFlrAreaOrdinal = reader.GetOrdinal("GroundFlrArea");
                int perimeterOrdinal = reader.GetOrdinal("Perimeter");
                int baseResdCostAmtOrdinal = reader.GetOrdinal("BaseResdCostAmt");
                int ABRCostAmtOrdinal = reader.GetOrdinal("ABRCostAmt");
                int roofMaterialCDOrdinal = reader.GetOrdinal("RoofMaterialCD");
                int woodFoundationIndOrdinal = reader.GetOrdinal("WoodFoundationInd");
                int unfinishedAreaOrdinal = reader.GetOrdinal("UnfinishedArea");
                int finishedAtticAreaOrdinal = reader.GetOrdinal("FinishedAtticArea");
                int totalBasementAreaOrdinal = reader.GetOrdinal("TotalBasementArea");
                int WOBasementAreaOrdinal = reader.GetOrdinal("WOBasementArea");
                int FBasementAreaOrdinal = reader.GetOrdinal("FBasementArea");
                int openBreezeAreaOrdinal = reader.GetOrdinal("OpenBreezeArea");
                int enclBreezeAreaOrdinal = reader.GetOrdinal("EnclBreezeArea");
                int openPorchTCDOrdinal = reader.GetOrdinal("OpenPorchTCD");
                int openPorchAreaOrdinal = reader.GetOrdinal("OpenPorchArea");
                int enclPorchTCDOrdinal = reader.GetOrdinal("EnclPorchTCD");
                int enclPorchAreaOrdinal = reader.GetOrdinal("EnclPorchArea");
                int coveredStoopAreaOrdinal = reader.GetOrdinal("CoveredStoopArea");
                int coveredPatioAreaOrdinal = reader.GetOrdinal("CoveredPatioArea");
                int screenAlumEnclTCdOrdinal = reader.GetOrdinal("ScreenAlumEnclTCd");
                int screenAlumEnclAreaOrdinal = reader.GetOrdinal("ScreenAlumEnclArea");
                int screenPoolEnclAreaOrdinal = reader.GetOrdinal("ScreenPoolEnclArea");
                int balconyAreaOrdinal = reader.GetOrdinal("BalconyArea");
                int deckAreaOrdinal = reader.GetOrdinal("DeckArea");
                int numHearthOrdinal = reader.GetOrdinal("NumHearth");
                int numChimneysOrdinal = reader.GetOrdinal("NumChimneys");
                int numPrefabMetalOrdinal = reader.GetOrdinal("NumPrefabMetal");
                int numExtraBathOrdinal = reader.GetOrdinal("NumExtraBath");
                int numHalfBathsOrdinal = reader.GetOrdinal("NumHalfBaths");
                int garageNumCarsOrdinal = reader.GetOrdinal("GarageNumCars");
                int garageAreaOrdinal = reader.GetOrdinal("GarageArea");
                int garageTCDOrdinal = reader.GetOrdinal("GarageTCd");
                int airCondCDOrdinal = reader.GetOrdinal("AirCondCD");
                int garageAdditionAreaOrdinal = reader.GetOrdinal("GarageAdditionArea");
                int TWACategoryCDOrdinal = reader.GetOrdinal("TWACategoryCd");
                int TWAStoryCDOrdinal = reader.GetOrdinal("TWAStoryCd");
                int TWABasementIndOrdinal = reader.GetOrdinal("TWABasementInd");
                int TWAAreaOrdinal = reader.GetOrdinal("TWAArea");
                int builtInsDescOrdinal = reader.GetOrdinal("BuiltInsDesc");
                int builtInsAmtOrdinal = reader.GetOrdinal("BuiltInsAmt");
                int kitchettePkgNoOrdinal = reader.GetOrdinal("KitchenettePkgNo");
                int addFeatureCostAmtOrdinal = reader.GetOrdinal("AddFeatureCostAmt");
                int landImproveDescOrdinal = reader.GetOrdinal("LandImproveDesc");
                int landImproveAmtOrdinal = reader.GetOrdinal("LandImproveAmt");
                int miscFeatTotalCostOrdinal = reader.GetOrdinal("MiscFeatTotalCost");
                int totalABRCostAmtOrdinal = reader.GetOrdinal("TotalABRCostAmt");
                int constClsCDOrdinal = reader.GetOrdinal("ConstClsCD");
                int locMultiplierOrdinal = reader.GetOrdinal("LocMultiplier");
                int totalReplacementCostOrdinal = reader.GetOrdinal("TotalReplacementCost");
                int agentInspectionDtOrdinal = reader.GetOrdinal("AgentInspectionDt");
                // Read advances one record at a time and returns false after the last one; when no
                // records match, the body never runs.
                while (reader.Read())
                {
                    // A new row object for every record, so each row added to the table is a
                    // separate instance.
                    var row = new BOECKHSquareFootRow();

                    // XSetID is the one column read with the plain typed getter instead of a
                    // nullable one, so the code relies on it being non-NULL in every row; a NULL
                    // here makes GetInt32 throw.
                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    // Each getter has to fit the column's SQL type: IterationNo and the count
                    // columns further down are read as bytes, BaseCostYr and the percentages as
                    // Int16, and most areas and amounts as Int32. If a column's type changes in
                    // the table, its getter here has to change with it.
                    row.IterationNo = reader.GetNullableByte(iterationNoOrdinal);
                    // Text columns use GetDefaultableString instead of a nullable getter, so what
                    // a NULL becomes for these fields is decided by that helper, not by this loop.
                    row.ZipCD = reader.GetDefaultableString(zipCDOrdinal);
                    row.InspectionDt = reader.GetNullableDateTime(inspectionDtOrdinal);
                    row.LocMultiplierDt = reader.GetNullableDateTime(locMultiplierDtOrdinal);
                    row.BaseCostYr = reader.GetNullableInt16(baseCostYrOrdinal);
                    row.Story10Pct = reader.GetNullableInt16(story10PctOrdinal);
                    row.Story15Pct = reader.GetNullableInt16(story15PctOrdinal);
                    row.Story20Pct = reader.GetNullableInt16(story20PctOrdinal);
                    row.Story25Pct = reader.GetNullableInt16(story25PctOrdinal);
                    row.Story30Pct = reader.GetNullableInt16(story30PctOrdinal);
                    row.TriLevelPct = reader.GetNullableInt16(triLevelPctOrdinal);
                    row.BiLevelPct = reader.GetNullableInt16(biLevelPctOrdinal);
                    row.ExtWallCat1Pct = reader.GetNullableInt16(extWallCat1PctOrdinal);
                    row.ExtWallCat2Pct = reader.GetNullableInt16(extWallCat2PctOrdinal);
                    row.ExtWallCat3Pct = reader.GetNullableInt16(extWallCat3PctOrdinal);
                    row.SubstructureTCD = reader.GetDefaultableString(substructureTCDOrdinal);
                    row.OccupancyTCD = reader.GetDefaultableString(occupancyTCDOrdinal);
                    row.TownRowCd = reader.GetDefaultableString(townRowCdOrdinal);
                    row.GroundFlrArea = reader.GetNullableInt32(groundFlrAreaOrdinal);
                    row.Perimeter = reader.GetNullableInt32(perimeterOrdinal);
                    row.BaseResdCostAmt = reader.GetNullableInt32(baseResdCostAmtOrdinal);
                    row.ABRCostAmt = reader.GetNullableInt32(ABRCostAmtOrdinal);
                    row.RoofMaterialCD = reader.GetDefaultableString(roofMaterialCDOrdinal);
                    row.WoodFoundationInd = reader.GetDefaultableString(woodFoundationIndOrdinal);
                    // UnfinishedArea is read with the string getter, unlike the other area
                    // columns, which are read as Int32, so its value arrives as text.
                    row.UnfinishedArea = reader.GetDefaultableString(unfinishedAreaOrdinal);
                    row.FinishedAtticArea = reader.GetNullableInt32(finishedAtticAreaOrdinal);
                    row.TotalBasementArea = reader.GetNullableInt32(totalBasementAreaOrdinal);
                    row.WOBasementArea = reader.GetNullableInt32(WOBasementAreaOrdinal);
                    row.FBasementArea = reader.GetNullableInt32(FBasementAreaOrdinal);
                    row.OpenBreezeArea = reader.GetNullableInt32(openBreezeAreaOrdinal);
                    row.EnclBreezeArea = reader.GetNullableInt32(enclBreezeAreaOrdinal);
                    // OpenPorchTCD is read as Int32, while EnclPorchTCD below is read as a string,
                    // so the two porch code fields do not share a getter or a type.
                    row.OpenPorchTCD = reader.GetNullableInt32(openPorchTCDOrdinal);
                    row.OpenPorchArea = reader.GetNullableInt32(openPorchAreaOrdinal);
                    row.EnclPorchTCD = reader.GetDefaultableString(enclPorchTCDOrdinal);
                    row.EnclPorchArea = reader.GetNullableInt32(enclPorchAreaOrdinal);
                    row.CoveredStoopArea = reader.GetNullableInt32(coveredStoopAreaOrdinal);
                    row.CoveredPatioArea = reader.GetNullableInt32(coveredPatioAreaOrdinal);
                    row.ScreenAlumEnclTCd = reader.GetDefaultableString(screenAlumEnclTCdOrdinal);
                    row.ScreenAlumEnclArea = reader.GetNullableInt32(screenAlumEnclAreaOrdinal);
                    row.ScreenPoolEnclArea = reader.GetNullableInt32(screenPoolEnclAreaOrdinal);
                    row.BalconyArea = reader.GetNullableInt32(balconyAreaOrdinal);
                    row.DeckArea = reader.GetNullableInt32(deckAreaOrdinal);
                    // The hearth, chimney, prefab, bath and garage car counts all come through the
                    // byte getter.
                    row.NumHearth = reader.GetNullableByte(numHearthOrdinal);
                    row.NumChimneys = reader.GetNullableByte(numChimneysOrdinal);
                    row.NumPrefabMetal = reader.GetNullableByte(numPrefabMetalOrdinal);
                    row.NumExtraBath = reader.GetNullableByte(numExtraBathOrdinal);
                    row.NumHalfBaths = reader.GetNullableByte(numHalfBathsOrdinal);
                    row.GarageNumCars = reader.GetNullableByte(garageNumCarsOrdinal);
                    row.GarageArea = reader.GetNullableInt32(garageAreaOrdinal);
                    row.GarageTCd = reader.GetDefaultableString(garageTCDOrdinal);
                    row.AirCondCD = reader.GetDefaultableString(airCondCDOrdinal);
                    row.GarageAdditionArea = reader.GetNullableInt32(garageAdditionAreaOrdinal);
                    row.TWACategoryCd = reader.GetDefaultableString(TWACategoryCDOrdinal);
                    row.TWAStoryCd = reader.GetDefaultableString(TWAStoryCDOrdinal);
                    row.TWABasementInd = reader.GetDefaultableString(TWABasementIndOrdinal);
                    row.TWAArea = reader.GetNullableInt32(TWAAreaOrdinal);
                    row.BuiltInsDesc = reader.GetDefaultableString(builtInsDescOrdinal);
                    row.BuiltInsAmt = reader.GetNullableInt32(builtInsAmtOrdinal);
                    row.KitchenettePkgNo = reader.GetNullableByte(kitchettePkgNoOrdinal);
                    row.AddFeatureCostAmt = reader.GetNullableInt32(addFeatureCostAmtOrdinal);
                    row.LandImproveDesc = reader.GetDefaultableString(landImproveDescOrdinal);
                    row.LandImproveAmt = reader.GetNullableInt32(landImproveAmtOrdinal);
                    row.MiscFeatTotalCost = reader.GetNullableInt32(miscFeatTotalCostOrdinal);
                    row.TotalABRCostAmt = reader.GetNullableInt32(totalABRCostAmtOrdinal);
                    row.ConstClsCD = reader.GetDefaultableString(constClsCDOrdinal);
                    // LocMultiplier is the one decimal column in this row, so it can keep
                    // fractional values that the surrounding Int32 amounts cannot.
                    row.LocMultiplier = reader.GetNullableDecimal(locMultiplierOrdinal);
                    row.TotalReplacementCost = reader.GetNullableInt32(totalReplacementCostOrdinal);
                    // The assignments follow the SELECT order, which makes the mapping easy to
                    // check column by column against the query.
                    row.AgentInspectionDt = reader.GetNullableDateTime(agentInspectionDtOrdinal);

                    // The row is added only after all of its fields are set; if a getter throws,
                    // that record never reaches the table.
                    table.Add(row);
                }
            }

            // Handed back through the XSetTableBase return type the override declares, with rows
            // in the order the reader produced them.
            return table;
        }
    }
}
