/*
 * Loads the rows that belong to one XSet header from several building and valuation tables, one
 * loader class per table, into typed in-memory tables. Each loader overrides Load from
 * XSetTableLoaderBase and follows the same steps. It runs a SELECT filtered by the header ID,
 * looks up the column positions once, then reads every row into a new row object and appends it to
 * an XSetTable of that row type. The table is returned as XSetTableBase, so a caller can hold the
 * results of different loaders side by side. The loaders share no state: each call builds its own
 * command, reader and table.
 */
using PxeServices;
using PxeServices.Insurance.Policy;
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Loader for the XSETBldgOccupancy table. It turns each occupancy record of the requested
    /// header into a BldgOccupancyRow.
    /// </summary>
    public class BldgOccupancyLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns every occupancy row whose XSETHeaderID equals xsetHeaderID. The rows come back
        /// in reader order, because the query has no ORDER BY. An ID with no matching rows gives an
        /// empty table, not null.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The result table is created before the query runs, so the method returns a table
            // even when the reader yields no rows.
            XSetTable<BldgOccupancyRow> xsetTable = new XSetTable<BldgOccupancyRow>();
            // Every column listed here must also be looked up by GetOrdinal below. Renaming or
            // dropping a column in this text without changing the matching lookup breaks the load
            // before any row is read.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, NumUnitsOwnerOccupied, VacantUnoccupiedCd, OccupiedPct, AreaOccupied, AreaUnoccupied, OccupancyDesc, NatureBusinessCd, OperationsDesc, NumEmp
                FROM XSETBldgOccupancy
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header ID is sent as a typed Int parameter rather than being pasted into the SQL
            // text, so the command text stays the same for every header.
            SqlParameter xsetHeaderIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIdParam.Value = xsetHeaderID;
            // The using block disposes the reader when the loop ends or when a read or conversion
            // throws. Rows already added stay in xsetTable, but the method does not return it in
            // that case.
            using (IDataReader results = database.ExecuteReader(cmd))
            {
                // Ordinals are resolved once, after the reader opens and before the first Read, so
                // each row is read by position and not by name lookup. Because they are found by
                // name, the column order in the SELECT does not matter.
                int xsetIDOrdinal = results.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = results.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = results.GetOrdinal("LinkInd");
                int numUnitsOwnerOccupiedOrdinal = results.GetOrdinal("NumUnitsOwnerOccupied");
                int vacantUnoccupiedCdOrdinal = results.GetOrdinal("VacantUnoccupiedCd");
                int occupiedPctOrdinal = results.GetOrdinal("OccupiedPct");
                int areaOccupiedOrdinal = results.GetOrdinal("AreaOccupied");
                int areaUnoccupiedOrdinal = results.GetOrdinal("AreaUnoccupied");
                int occupancyDescOrdinal = results.GetOrdinal("OccupancyDesc");
                int natureBusinessCdOrdinal = results.GetOrdinal("NatureBusinessCd");
                int operationsDescOrdinal = results.GetOrdinal("OperationsDesc");
                int numEmpOrdinal = results.GetOrdinal("NumEmp");
                // Each successful Read moves to the next row. Once Read returns false, the loop
                // ends and the reader is closed by the using block.
                while (results.Read())
                {
                    BldgOccupancyRow rowData = new BldgOccupancyRow();
                    // XSetID is the only column read with the plain GetInt32, so every row is
                    // expected to carry it. Every other column is read through a nullable or
                    // defaultable helper.
                    rowData.XSetID = results.GetInt32(xsetIDOrdinal);
                    rowData.ParentXSETID = results.GetNullableInt32(parentXSETIDOrdinal);
                    rowData.LinkInd = results.GetNullableInt32(linkIndOrdinal);
                    // NumUnitsOwnerOccupied is read as a string, the same as the code and
                    // description columns, so its property type must stay a string for this
                    // assignment to compile.
                    rowData.NumUnitsOwnerOccupied = results.GetDefaultableString(numUnitsOwnerOccupiedOrdinal);
                    rowData.VacantUnoccupiedCd = results.GetDefaultableString(vacantUnoccupiedCdOrdinal);
                    rowData.OccupiedPct = results.GetNullableInt32(occupiedPctOrdinal);
                    rowData.AreaOccupied = results.GetNullableInt32(areaOccupiedOrdinal);
                    rowData.AreaUnoccupied = results.GetNullableInt32(areaUnoccupiedOrdinal);
                    rowData.OccupancyDesc = results.GetDefaultableString(occupancyDescOrdinal);
                    rowData.NatureBusinessCd = results.GetDefaultableString(natureBusinessCdOrdinal);
                    rowData.OperationsDesc = results.GetDefaultableString(operationsDescOrdinal);
                    rowData.NumEmp = results.GetNullableInt32(numEmpOrdinal);
                    // A new row object is created for each reader row, so entries in the table
                    // never share one instance.
                    xsetTable.Add(rowData);
                }
            }
            return xsetTable;
        }
    }

    /// <summary>
    /// Loader for XSETBldgProtection, the widest building table in this group. It maps
    /// fire-division counts, distances, device codes, indicators and district fields into a
    /// BldgProtectionRow.
    /// </summary>
    public class BldgProtectionLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Same flow as the other loaders: a parameterised query by header ID, ordinal lookup, then
        /// one row object per record. It returns an empty table when the header has no protection
        /// rows.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BldgProtectionRow> xsetTable = new XSetTable<BldgProtectionRow>();
            // The 23 columns selected here line up one-to-one with the 23 GetOrdinal calls and the
            // 23 assignments below. Keep all three lists in step when you add a column.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, NumFireDivisions, NumUnitsInFireDivisions, FireProtClsCd, DistToFireStation, DistToHydrant, FireExtinguisherInd, ProtDevBurglarCd, ProtDevFireCd, ProtDevSmokeCd, ProtDevSprinklerCd, OtherProtDev, ProtClsGradeCd, ProtClsImprvInd, DoorLockCd, SprinkleredPct, SoleUnitInFireDivisionInd, ProtDevSmokeInd, SprinkleredInd, FireDistrictCd, FireDistrict
                FROM XSETBldgProtection
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIdParam.Value = xsetHeaderID;
            // The reader is only valid inside this block. All values are copied into row
            // properties before it is disposed.
            using (IDataReader results = database.ExecuteReader(cmd))
            {
                // All ordinal lookups finish before the loop starts, so a column missing from the
                // result set fails the call before any row is built.
                int xsetIDOrdinal = results.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = results.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = results.GetOrdinal("LinkInd");
                int numFireDivisionsOrdinal = results.GetOrdinal("NumFireDivisions");
                int numUnitsInFireDivisionsOrdinal = results.GetOrdinal("NumUnitsInFireDivisions");
                int fireProtClsCdOrdinal = results.GetOrdinal("FireProtClsCd");
                int distToFireStationOrdinal = results.GetOrdinal("DistToFireStation");
                int distToHydrantOrdinal = results.GetOrdinal("DistToHydrant");
                int fireExtinguisherIndOrdinal = results.GetOrdinal("FireExtinguisherInd");
                int protDevBurglarCdOrdinal = results.GetOrdinal("ProtDevBurglarCd");
                int protDevFireCdOrdinal = results.GetOrdinal("ProtDevFireCd");
                int protDevSmokeCdOrdinal = results.GetOrdinal("ProtDevSmokeCd");
                int protDevSprinklerCdOrdinal = results.GetOrdinal("ProtDevSprinklerCd");
                int otherProtDevOrdinal = results.GetOrdinal("OtherProtDev");
                int protClsGradeCdOrdinal = results.GetOrdinal("ProtClsGradeCd");
                int protClsImprvIndOrdinal = results.GetOrdinal("ProtClsImprvInd");
                int doorLockCdOrdinal = results.GetOrdinal("DoorLockCd");
                int sprinkleredPctOrdinal = results.GetOrdinal("SprinkleredPct");
                int soleUnitInFireDivisionIndOrdinal = results.GetOrdinal("SoleUnitInFireDivisionInd");
                int protDevSmokeIndOrdinal = results.GetOrdinal("ProtDevSmokeInd");
                int sprinkleredIndOrdinal = results.GetOrdinal("SprinkleredInd");
                int fireDistrictCdOrdinal = results.GetOrdinal("FireDistrictCd");
                int fireDistrictOrdinal = results.GetOrdinal("FireDistrict");
                while (results.Read())
                {
                    BldgProtectionRow rowData = new BldgProtectionRow();
                    rowData.XSetID = results.GetInt32(xsetIDOrdinal);
                    rowData.ParentXSETID = results.GetNullableInt32(parentXSETIDOrdinal);
                    rowData.LinkInd = results.GetNullableInt32(linkIndOrdinal);
                    // The two fire-division counts are integers, while the two distances and
                    // SprinkleredPct further down are decimals. Each helper must match its
                    // property's type for the assignment to compile.
                    rowData.NumFireDivisions = results.GetNullableInt32(numFireDivisionsOrdinal);
                    rowData.NumUnitsInFireDivisions = results.GetNullableInt32(numUnitsInFireDivisionsOrdinal);
                    rowData.FireProtClsCd = results.GetDefaultableString(fireProtClsCdOrdinal);
                    // Distances are read as nullable decimals, so fractional values from the
                    // column are kept rather than truncated.
                    rowData.DistToFireStation = results.GetNullableDecimal(distToFireStationOrdinal);
                    rowData.DistToHydrant = results.GetNullableDecimal(distToHydrantOrdinal);
                    // The indicator columns (the ones ending in Ind) are read as strings like the
                    // code columns, not as booleans. Callers compare them as text.
                    rowData.FireExtinguisherInd = results.GetDefaultableString(fireExtinguisherIndOrdinal);
                    rowData.ProtDevBurglarCd = results.GetDefaultableString(protDevBurglarCdOrdinal);
                    rowData.ProtDevFireCd = results.GetDefaultableString(protDevFireCdOrdinal);
                    rowData.ProtDevSmokeCd = results.GetDefaultableString(protDevSmokeCdOrdinal);
                    rowData.ProtDevSprinklerCd = results.GetDefaultableString(protDevSprinklerCdOrdinal);
                    rowData.OtherProtDev = results.GetDefaultableString(otherProtDevOrdinal);
                    rowData.ProtClsGradeCd = results.GetDefaultableString(protClsGradeCdOrdinal);
                    rowData.ProtClsImprvInd = results.GetDefaultableString(protClsImprvIndOrdinal);
                    rowData.DoorLockCd = results.GetDefaultableString(doorLockCdOrdinal);
                    // SprinkleredPct is a nullable decimal here, while OccupiedPct in the
                    // occupancy loader is a nullable int. Each percentage keeps the type its own
                    // row class declares.
                    rowData.SprinkleredPct = results.GetNullableDecimal(sprinkleredPctOrdinal);
                    rowData.SoleUnitInFireDivisionInd = results.GetDefaultableString(soleUnitInFireDivisionIndOrdinal);
                    rowData.ProtDevSmokeInd = results.GetDefaultableString(protDevSmokeIndOrdinal);
                    rowData.SprinkleredInd = results.GetDefaultableString(sprinkleredIndOrdinal);
                    rowData.FireDistrictCd = results.GetDefaultableString(fireDistrictCdOrdinal);
                    rowData.FireDistrict = results.GetDefaultableString(fireDistrictOrdinal);
                    // The row is appended only after all 23 fields are set, so a conversion
                    // failure on any column leaves that row out of the table.
                    xsetTable.Add(rowData);
                }
            }
            return xsetTable;
        }
    }

    /// <summary>
    /// Loader for XSETBldgStories. It reads one row per story record, holding a story number and a
    /// percentage.
    /// </summary>
    public class BldgStoriesLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns the story rows for one header as a table of BldgStoriesRow. A building with
        /// several stories gives several rows with the same header ID and distinct XSetIDs.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BldgStoriesRow> xsetTable = new XSetTable<BldgStoriesRow>();
            // Only five columns are selected, and the first three are the link columns shared with
            // the other building loaders.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, StoryNo, StoryPct
                FROM XSETBldgStories
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIdParam.Value = xsetHeaderID;
            // The reader from database.ExecuteReader is owned and disposed here. The caller only
            // ever sees the finished table.
            using (IDataReader results = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = results.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = results.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = results.GetOrdinal("LinkInd");
                int storyNoOrdinal = results.GetOrdinal("StoryNo");
                int storyPctOrdinal = results.GetOrdinal("StoryPct");
                // The loop has no limit other than the result set, so every matching story row is
                // loaded.
                while (results.Read())
                {
                    BldgStoriesRow rowData = new BldgStoriesRow();
                    rowData.XSetID = results.GetInt32(xsetIDOrdinal);
                    rowData.ParentXSETID = results.GetNullableInt32(parentXSETIDOrdinal);
                    rowData.LinkInd = results.GetNullableInt32(linkIndOrdinal);
                    // StoryNo is a nullable integer and StoryPct a nullable decimal. A story row
                    // can carry a percentage with a fractional part, such as a value of 12.5.
                    rowData.StoryNo = results.GetNullableInt32(storyNoOrdinal);
                    rowData.StoryPct = results.GetNullableDecimal(storyPctOrdinal);
                    // Rows are added in the order the reader returns them. No sorting by StoryNo
                    // happens here.
                    xsetTable.Add(rowData);
                }
            }
            return xsetTable;
        }
    }

    /// <summary>
    /// Loader for XSETBldgValue. It maps each building value record, with its type, its description
    /// and an amount, into a BldgValueRow.
    /// </summary>
    public class BldgValueLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Follows the shared loader pattern and returns an empty table when no value rows exist
        /// for the header.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BldgValueRow> xsetTable = new XSetTable<BldgValueRow>();
            // Amt is the only numeric field besides the link columns. BldgType is selected and
            // read as a string.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, BldgType, BldgDesc, Amt
                FROM XSETBldgValue
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIdParam.Value = xsetHeaderID;
            // Disposing the reader here means the returned table depends only on the row objects,
            // not on an open connection or reader.
            using (IDataReader results = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = results.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = results.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = results.GetOrdinal("LinkInd");
                int bldgTypeOrdinal = results.GetOrdinal("BldgType");
                int bldgDescOrdinal = results.GetOrdinal("BldgDesc");
                // The Amt ordinal is looked up like the others. Its column name must match the
                // SELECT list exactly, because lookup happens by name.
                int amtOrdinal = results.GetOrdinal("Amt");
                while (results.Read())
                {
                    BldgValueRow rowData = new BldgValueRow();
                    rowData.XSetID = results.GetInt32(xsetIDOrdinal);
                    rowData.ParentXSETID = results.GetNullableInt32(parentXSETIDOrdinal);
                    rowData.LinkInd = results.GetNullableInt32(linkIndOrdinal);
                    rowData.BldgType = results.GetDefaultableString(bldgTypeOrdinal);
                    rowData.BldgDesc = results.GetDefaultableString(bldgDescOrdinal);
                    // Amt is read as a nullable decimal, so the amount keeps decimal precision in
                    // the row.
                    rowData.Amt = results.GetNullableDecimal(amtOrdinal);
                    xsetTable.Add(rowData);
                }
            }
            return xsetTable;
        }
    }

    /// <summary>
    /// Loader for XSETBMObject. Unlike the building loaders, these rows link through RefXSETID and
    /// PKGRefXSETID instead of ParentXSETID.
    /// </summary>
    public class BMObjectLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns the BMObject rows of one header. The shape matches the other loaders, so it can
        /// be used anywhere an XSetTableLoaderBase is expected.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BMObjectRow> xsetTable = new XSetTable<BMObjectRow>();
            // This table has no ParentXSETID column. Selecting one here would fail because the
            // SELECT names only the columns that exist in this list.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, ObjectTCd, ObjectExtensionCd
                FROM XSETBMObject
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIdParam.Value = xsetHeaderID;
            // The same using-scoped reader pattern applies: the reader is disposed before the
            // table is returned, even if a row fails to convert.
            using (IDataReader results = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = results.GetOrdinal("XSetID");
                // Both reference columns get their own ordinal because they are two separate
                // links: RefXSETID and PKGRefXSETID.
                int refXSETIDOrdinal = results.GetOrdinal("RefXSETID");
                int linkIndOrdinal = results.GetOrdinal("LinkInd");
                int pKGRefXSETIDOrdinal = results.GetOrdinal("PKGRefXSETID");
                int objectTCdOrdinal = results.GetOrdinal("ObjectTCd");
                int objectExtensionCdOrdinal = results.GetOrdinal("ObjectExtensionCd");
                while (results.Read())
                {
                    BMObjectRow rowData = new BMObjectRow();
                    rowData.XSetID = results.GetInt32(xsetIDOrdinal);
                    // Both reference IDs are nullable integers, so a row can hold either link,
                    // both, or neither.
                    rowData.RefXSETID = results.GetNullableInt32(refXSETIDOrdinal);
                    rowData.LinkInd = results.GetNullableInt32(linkIndOrdinal);
                    rowData.PKGRefXSETID = results.GetNullableInt32(pKGRefXSETIDOrdinal);
                    // The object type and extension codes are read as strings through the
                    // defaultable helper, the same as every other code column in this file.
                    rowData.ObjectTCd = results.GetDefaultableString(objectTCdOrdinal);
                    rowData.ObjectExtensionCd = results.GetDefaultableString(objectExtensionCdOrdinal);
                    xsetTable.Add(rowData);
                }
            }
            return xsetTable;
        }
    }

    /// <summary>
    /// Loader for XSETBMOccupancyRate. It carries the same two reference links as the BMObject
    /// loader, plus occupancy, value, boiler indicator and group-code columns.
    /// </summary>
    public class BMOccupancyRateLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns one BMOccupancyRateRow per matching record for the header, or an empty table
        /// when there are none.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BMOccupancyRateRow> xsetTable = new XSetTable<BMOccupancyRateRow>();
            // The column DedductibleGrpCd is spelled this way in the SELECT, in the GetOrdinal
            // call and in the row property. All three must keep the same spelling for the lookup
            // and the assignment to work.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, OccupancyClsCd, OccupancyDesc, EquipmentVal, BldgVal, HeatingBoilerInd, ProcessingBoilerInd, PDLMCd, PDLimitsGrpCd, PDDeductibleGrpCd, CovModificationCd, DedductibleGrpCd, LimitsGrpCd
                FROM XSETBMOccupancyRate
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIdParam.Value = xsetHeaderID;
            using (IDataReader results = database.ExecuteReader(cmd))
            {
                // Sixteen ordinals are resolved up front. Each index is reused for every row in
                // the loop below.
                int xsetIDOrdinal = results.GetOrdinal("XSetID");
                int refXSETIDOrdinal = results.GetOrdinal("RefXSETID");
                int linkIndOrdinal = results.GetOrdinal("LinkInd");
                int pKGRefXSETIDOrdinal = results.GetOrdinal("PKGRefXSETID");
                int occupancyClsCdOrdinal = results.GetOrdinal("OccupancyClsCd");
                int occupancyDescOrdinal = results.GetOrdinal("OccupancyDesc");
                int equipmentValOrdinal = results.GetOrdinal("EquipmentVal");
                int bldgValOrdinal = results.GetOrdinal("BldgVal");
                int heatingBoilerIndOrdinal = results.GetOrdinal("HeatingBoilerInd");
                int processingBoilerIndOrdinal = results.GetOrdinal("ProcessingBoilerInd");
                int pDLMCdOrdinal = results.GetOrdinal("PDLMCd");
                int pDLimitsGrpCdOrdinal = results.GetOrdinal("PDLimitsGrpCd");
                int pDDeductibleGrpCdOrdinal = results.GetOrdinal("PDDeductibleGrpCd");
                int covModificationCdOrdinal = results.GetOrdinal("CovModificationCd");
                int dedductibleGrpCdOrdinal = results.GetOrdinal("DedductibleGrpCd");
                int limitsGrpCdOrdinal = results.GetOrdinal("LimitsGrpCd");
                while (results.Read())
                {
                    BMOccupancyRateRow rowData = new BMOccupancyRateRow();
                    rowData.XSetID = results.GetInt32(xsetIDOrdinal);
                    rowData.RefXSETID = results.GetNullableInt32(refXSETIDOrdinal);
                    rowData.LinkInd = results.GetNullableInt32(linkIndOrdinal);
                    rowData.PKGRefXSETID = results.GetNullableInt32(pKGRefXSETIDOrdinal);
                    rowData.OccupancyClsCd = results.GetDefaultableString(occupancyClsCdOrdinal);
                    rowData.OccupancyDesc = results.GetDefaultableString(occupancyDescOrdinal);
                    // EquipmentVal and BldgVal are the only decimal columns in this table. Every
                    // other non-link column is a string code, description or indicator.
                    rowData.EquipmentVal = results.GetNullableDecimal(equipmentValOrdinal);
                    rowData.BldgVal = results.GetNullableDecimal(bldgValOrdinal);
                    // The boiler indicators are kept as strings, so any check on them in the
                    // calling code is a text comparison.
                    rowData.HeatingBoilerInd = results.GetDefaultableString(heatingBoilerIndOrdinal);
                    rowData.ProcessingBoilerInd = results.GetDefaultableString(processingBoilerIndOrdinal);
                    rowData.PDLMCd = results.GetDefaultableString(pDLMCdOrdinal);
                    rowData.PDLimitsGrpCd = results.GetDefaultableString(pDLimitsGrpCdOrdinal);
                    rowData.PDDeductibleGrpCd = results.GetDefaultableString(pDDeductibleGrpCdOrdinal);
                    rowData.CovModificationCd = results.GetDefaultableString(covModificationCdOrdinal);
                    rowData.DedductibleGrpCd = results.GetDefaultableString(dedductibleGrpCdOrdinal);
                    rowData.LimitsGrpCd = results.GetDefaultableString(limitsGrpCdOrdinal);
                    xsetTable.Add(rowData);
                }
            }
            return xsetTable;
        }
    }

    /// <summary>
    /// Loader for XSETBOECKHHighValue. It holds the most varied column types in the file: byte,
    /// short, date, int, decimal and string.
    /// </summary>
    public class BOECKHHighValueLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Same flow as the other loaders, but the helper chosen for each column depends on that
        /// column's numeric or date type. Swapping the helpers changes the row property types they
        /// must match.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BOECKHHighValueRow> xsetTable = new XSetTable<BOECKHHighValueRow>();
            // Thirty-two columns are selected, all tied to the same header ID. The ordinal block
            // and the assignment block below each follow this order, but only the column names
            // link them.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, IterationNo, ZipCD, InspectionDt, LocMultiplierDt, BaseCostYr, ConstClsCD, MaterialCD, HillsideCD, TotalArea, BaseCostAmt, BaseResdCostAmt, UBasementArea, PFBasementArea, FBasementArea, BasementCostAmt, GarageTCd, GarageArea, DeckArea, EnclBreezeArea, EnclPorchArea, GreenhouseArea, SprinklerArea, UnfinishedArea, OtherFeaturesDesc, TotalOtherAddFeature, TotalAddFeature, TotalABRCostAmt, LocMultiplier, TotalReplacementCost
                FROM XSETBOECKHHighValue
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIdParam.Value = xsetHeaderID;
            // The reader stays open while all 32 fields of each row are copied. Nothing reads from
            // it after this block ends.
            using (IDataReader results = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = results.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = results.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = results.GetOrdinal("LinkInd");
                // IterationNo is the only column read as a nullable byte. Its property type and
                // the column's SQL type have to match this helper.
                int iterationNoOrdinal = results.GetOrdinal("IterationNo");
                int zipCDOrdinal = results.GetOrdinal("ZipCD");
                // The two dates are read as nullable DateTime values and stored as they come from
                // the reader, with no time-zone or format conversion here.
                int inspectionDtOrdinal = results.GetOrdinal("InspectionDt");
                int locMultiplierDtOrdinal = results.GetOrdinal("LocMultiplierDt");
                // BaseCostYr is read as a nullable 16-bit integer rather than as a 32-bit value,
                // unlike the other whole-number columns.
                int baseCostYrOrdinal = results.GetOrdinal("BaseCostYr");
                int constClsCDOrdinal = results.GetOrdinal("ConstClsCD");
                int materialCDOrdinal = results.GetOrdinal("MaterialCD");
                int hillsideCDOrdinal = results.GetOrdinal("HillsideCD");
                // Areas and cost amounts from this column onward are whole numbers read as
                // nullable Int32. Any fractional part would need a decimal helper and a decimal
                // property.
                int totalAreaOrdinal = results.GetOrdinal("TotalArea");
                int baseCostAmtOrdinal = results.GetOrdinal("BaseCostAmt");
                int baseResdCostAmtOrdinal = results.GetOrdinal("BaseResdCostAmt");
                int uBasementAreaOrdinal = results.GetOrdinal("UBasementArea");
                int pFBasementAreaOrdinal = results.GetOrdinal("PFBasementArea");
                int fBasementAreaOrdinal = results.GetOrdinal("FBasementArea");
                int basementCostAmtOrdinal = results.GetOrdinal("BasementCostAmt");
                int garageTCdOrdinal = results.GetOrdinal("GarageTCd");
                int garageAreaOrdinal = results.GetOrdinal("GarageArea");
                int deckAreaOrdinal = results.GetOrdinal("DeckArea");
                int enclBreezeAreaOrdinal = results.GetOrdinal("EnclBreezeArea");
                int enclPorchAreaOrdinal = results.GetOrdinal("EnclPorchArea");
                int greenhouseAreaOrdinal = results.GetOrdinal("GreenhouseArea");
                int sprinklerAreaOrdinal = results.GetOrdinal("SprinklerArea");
                int unfinishedAreaOrdinal = results.GetOrdinal("UnfinishedArea");
                int otherFeaturesDescOrdinal = results.GetOrdinal("OtherFeaturesDesc");
                int totalOtherAddFeatureOrdinal = results.GetOrdinal("TotalOtherAddFeature");
                int totalAddFeatureOrdinal = results.GetOrdinal("TotalAddFeature");
                int totalABRCostAmtOrdinal = results.GetOrdinal("TotalABRCostAmt");
                // LocMultiplier is the only decimal in this table. A multiplier such as 1.15 needs
                // the fraction that an integer read would lose.
                int locMultiplierOrdinal = results.GetOrdinal("LocMultiplier");
                int totalReplacementCostOrdinal = results.GetOrdinal("TotalReplacementCost");
                while (results.Read())
                {
                    BOECKHHighValueRow rowData = new BOECKHHighValueRow();
                    rowData.XSetID = results.GetInt32(xsetIDOrdinal);
                    rowData.ParentXSETID = results.GetNullableInt32(parentXSETIDOrdinal);
                    rowData.LinkInd = results.GetNullableInt32(linkIndOrdinal);
                    // IterationNo uses GetNullableByte, so its property must be a nullable byte
                    // for this line to compile.
                    rowData.IterationNo = results.GetNullableByte(iterationNoOrdinal);
                    rowData.ZipCD = results.GetDefaultableString(zipCDOrdinal);
                    rowData.InspectionDt = results.GetNullableDateTime(inspectionDtOrdinal);
                    rowData.LocMultiplierDt = results.GetNullableDateTime(locMultiplierDtOrdinal);
                    // BaseCostYr uses the Int16 helper, matching a short-sized property.
                    rowData.BaseCostYr = results.GetNullableInt16(baseCostYrOrdinal);
                    rowData.ConstClsCD = results.GetDefaultableString(constClsCDOrdinal);
                    rowData.MaterialCD = results.GetDefaultableString(materialCDOrdinal);
                    rowData.HillsideCD = results.GetDefaultableString(hillsideCDOrdinal);
                    rowData.TotalArea = results.GetNullableInt32(totalAreaOrdinal);
                    rowData.BaseCostAmt = results.GetNullableInt32(baseCostAmtOrdinal);
                    rowData.BaseResdCostAmt = results.GetNullableInt32(baseResdCostAmtOrdinal);
                    rowData.UBasementArea = results.GetNullableInt32(uBasementAreaOrdinal);
                    rowData.PFBasementArea = results.GetNullableInt32(pFBasementAreaOrdinal);
                    rowData.FBasementArea = results.GetNullableInt32(fBasementAreaOrdinal);
                    rowData.BasementCostAmt = results.GetNullableInt32(basementCostAmtOrdinal);
                    rowData.GarageTCd = results.GetDefaultableString(garageTCdOrdinal);
                    rowData.GarageArea = results.GetNullableInt32(garageAreaOrdinal);
                    rowData.DeckArea = results.GetNullableInt32(deckAreaOrdinal);
                    rowData.EnclBreezeArea = results.GetNullableInt32(enclBreezeAreaOrdinal);
                    rowData.EnclPorchArea = results.GetNullableInt32(enclPorchAreaOrdinal);
                    rowData.GreenhouseArea = results.GetNullableInt32(greenhouseAreaOrdinal);
                    rowData.SprinklerArea = results.GetNullableInt32(sprinklerAreaOrdinal);
                    rowData.UnfinishedArea = results.GetNullableInt32(unfinishedAreaOrdinal);
                    rowData.OtherFeaturesDesc = results.GetDefaultableString(otherFeaturesDescOrdinal);
                    rowData.TotalOtherAddFeature = results.GetNullableInt32(totalOtherAddFeatureOrdinal);
                    rowData.TotalAddFeature = results.GetNullableInt32(totalAddFeatureOrdinal);
                    rowData.TotalABRCostAmt = results.GetNullableInt32(totalABRCostAmtOrdinal);
                    rowData.LocMultiplier = results.GetNullableDecimal(locMultiplierOrdinal);
                    // TotalReplacementCost is stored as a nullable integer, like the other totals
                    // in this row. The row only holds the value as loaded, and no total is
                    // recomputed from the parts.
                    rowData.TotalReplacementCost = results.GetNullableInt32(totalReplacementCostOrdinal);
                    xsetTable.Add(rowData);
                }
            }
            return xsetTable;
        }
    }

    /// <summary>
    /// Loader for XSETBOECKHSqFootSupplement. It maps counts, perimeter, cost amounts and a
    /// foundation indicator into a BOECKHSqFootSupplementRow.
    /// </summary>
    public class BOECKHSqFootSupplementLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns the supplement rows for one header through the shared parameterised query and
        /// ordinal pattern. An empty table means no supplement rows exist for the header.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<BOECKHSqFootSupplementRow> xsetTable = new XSetTable<BOECKHSqFootSupplementRow>();
            // Fifteen columns, starting with the same XSetID, ParentXSETID and LinkInd trio as the
            // building loaders.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, PrefabMetalNo, NumExtraBath, NumHalfBaths, KitchenettePkgNo, ResdPerimeter, AdjBaseResdCostAmt, TotalRtgUnits, TotalHoists, WoodFoundationInd, AddFeatureCostAmt, TotalMFCAmt, TotalReplCostAmt
                FROM XSETBOECKHSqFootSupplement
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIdParam.Value = xsetHeaderID;
            // The reader's lifetime is limited to this block, as in every loader here.
            using (IDataReader results = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = results.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = results.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = results.GetOrdinal("LinkInd");
                int prefabMetalNoOrdinal = results.GetOrdinal("PrefabMetalNo");
                int numExtraBathOrdinal = results.GetOrdinal("NumExtraBath");
                int numHalfBathsOrdinal = results.GetOrdinal("NumHalfBaths");
                int kitchenettePkgNoOrdinal = results.GetOrdinal("KitchenettePkgNo");
                int resdPerimeterOrdinal = results.GetOrdinal("ResdPerimeter");
                // Columns are found by name, so this ordinal stays correct even if the SELECT list
                // is reordered.
                int adjBaseResdCostAmtOrdinal = results.GetOrdinal("AdjBaseResdCostAmt");
                int totalRtgUnitsOrdinal = results.GetOrdinal("TotalRtgUnits");
                int totalHoistsOrdinal = results.GetOrdinal("TotalHoists");
                int woodFoundationIndOrdinal = results.GetOrdinal("WoodFoundationInd");
                int addFeatureCostAmtOrdinal = results.GetOrdinal("AddFeatureCostAmt");
                int totalMFCAmtOrdinal = results.GetOrdinal("TotalMFCAmt");
                int totalReplCostAmtOrdinal = results.GetOrdinal("TotalReplCostAmt");
                while (results.Read())
                {
                    BOECKHSqFootSupplementRow rowData = new BOECKHSqFootSupplementRow();
                    rowData.XSetID = results.GetInt32(xsetIDOrdinal);
                    rowData.ParentXSETID = results.GetNullableInt32(parentXSETIDOrdinal);
                    rowData.LinkInd = results.GetNullableInt32(linkIndOrdinal);
                    // Counts such as bath, unit and hoist numbers are nullable integers. The cost
                    // amounts below are nullable decimals, unlike the integer cost columns of the
                    // high-value loader.
                    rowData.PrefabMetalNo = results.GetNullableInt32(prefabMetalNoOrdinal);
                    rowData.NumExtraBath = results.GetNullableInt32(numExtraBathOrdinal);
                    rowData.NumHalfBaths = results.GetNullableInt32(numHalfBathsOrdinal);
                    rowData.KitchenettePkgNo = results.GetNullableInt32(kitchenettePkgNoOrdinal);
                    rowData.ResdPerimeter = results.GetNullableInt32(resdPerimeterOrdinal);
                    // AdjBaseResdCostAmt, AddFeatureCostAmt, TotalMFCAmt and TotalReplCostAmt are
                    // all read as decimals. Their properties must be decimal-typed for these
                    // assignments to compile.
                    rowData.AdjBaseResdCostAmt = results.GetNullableDecimal(adjBaseResdCostAmtOrdinal);
                    rowData.TotalRtgUnits = results.GetNullableInt32(totalRtgUnitsOrdinal);
                    rowData.TotalHoists = results.GetNullableInt32(totalHoistsOrdinal);
                    rowData.WoodFoundationInd = results.GetDefaultableString(woodFoundationIndOrdinal);
                    rowData.AddFeatureCostAmt = results.GetNullableDecimal(addFeatureCostAmtOrdinal);
                    rowData.TotalMFCAmt = results.GetNullableDecimal(totalMFCAmtOrdinal);
                    rowData.TotalReplCostAmt = results.GetNullableDecimal(totalReplCostAmtOrdinal);
                    // Each row is appended once it is fully populated, and the finished table is
                    // returned after the reader is disposed.
                    xsetTable.Add(rowData);
                }
            }
            return xsetTable;
        }
    }
}
