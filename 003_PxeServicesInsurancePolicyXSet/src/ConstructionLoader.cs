/*
 * Reads every XSETConstruction row whose XSETHeaderID equals the given header ID and turns each
 * one into a ConstructionRow held in a typed XSetTable, which is returned through the loader base
 * type. Load first builds a parameterized SELECT of thirty columns and runs it through the
 * CDatabase wrapper. It then resolves each column's ordinal once and copies every record into a
 * fresh row object, using plain, nullable or defaultable reader helpers chosen per column. Each
 * call builds its own command and table, so no state is shared between calls.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;
using PxeServices;

namespace PxeServices.Insurance.Policy.XSet
{
  /// <summary>
  /// Has no fields, so one instance can serve repeated Load calls for different headers.
  /// </summary>
  public class ConstructionLoader : XSetTableLoaderBase
  {
    /// <summary>
    /// The new table is upcast to XSetTableBase, so a caller that needs ConstructionRow values has
    /// to cast it back to XSetTable&lt;ConstructionRow&gt;. If the header has no construction rows,
    /// the loop body never runs and an empty table comes back, not null.
    /// </summary>
    public override PxeServices.Insurance.Policy.XSet.XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
    {
      var existingXSetData = new PxeServices.Insurance.Policy.XSet.XSetTable<ConstructionRow>();
      // The column list and the verbatim FROM/WHERE string are joined by concatenation, and the
      // verbatim part begins with a line break. That line break is what keeps RoofingMIRInd apart
      // from FROM. There is no ORDER BY, so rows enter the table in whatever order the database
      // returns them.
      var selectQuery = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, ConstCd, InsurerConstClsCd, ClsInterpolationPct, ConstBeganDt, ConstEstEndDt, ConstCostAmt, YrBuilt, FoundationCd, BldgCEGIInd, BldgCdEffGradeCd, BldgEffGradeTcd, BldgArea, NumStories, NumUnits, BasementInd, FinishedBasementInd, BasementArea, NumBasements, CovToWallsCd, EarthquakeBGCd, MasonryVeneerPct, StormShuttersCd, HurricaneRGInd, ElectricalStrength, FusesInd, CircuitBInd, RoofingMIRInd" +
                @"
                FROM XSETConstruction
                WHERE XSETHeaderID = @XSETHeaderID");

      // The header ID is bound as a typed Int parameter rather than spliced into the SQL text, so
      // the command text is identical for every header.
      var xsetHeaderIDParameter = selectQuery.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParameter.Value = xsetHeaderID;

      // The using block disposes the reader even when a read or conversion throws partway through;
      // in that case no table is returned.
      using (var dataReader = database.ExecuteReader(selectQuery))
      {
        // Ordinals are looked up once, before the loop, so each row is read by index. Every name
        // here must match a column in the SELECT list, or the lookup fails before any row is read.
        int xsetID = dataReader.GetOrdinal("XSetID");
        int parentXSETID = dataReader.GetOrdinal("ParentXSETID");
        int linkInd = dataReader.GetOrdinal("LinkInd");
        int constCd = dataReader.GetOrdinal("ConstCd");
        int insurerConstClsCd = dataReader.GetOrdinal("InsurerConstClsCd");
        int clsInterpolationPct = dataReader.GetOrdinal("ClsInterpolationPct");
        int constBeganDt = dataReader.GetOrdinal("ConstBeganDt");
        int constEstEndDt = dataReader.GetOrdinal("ConstEstEndDt");
        int constCostAmt = dataReader.GetOrdinal("ConstCostAmt");
        int yrBuilt = dataReader.GetOrdinal("YrBuilt");
        int foundationCd = dataReader.GetOrdinal("FoundationCd");
        int bldgCEGIInd = dataReader.GetOrdinal("BldgCEGIInd");
        int bldgCdEffGradeCd = dataReader.GetOrdinal("BldgCdEffGradeCd");
        int bldgEffGradeTcd = dataReader.GetOrdinal("BldgEffGradeTcd");
        int bldgArea = dataReader.GetOrdinal("BldgArea");
        int numStories = dataReader.GetOrdinal("NumStories");
        int numUnits = dataReader.GetOrdinal("NumUnits");
        int basementInd = dataReader.GetOrdinal("BasementInd");
        int finishedBasementInd = dataReader.GetOrdinal("FinishedBasementInd");
        int basementArea = dataReader.GetOrdinal("BasementArea");
        int numBasements = dataReader.GetOrdinal("NumBasements");
        int covToWallsCd = dataReader.GetOrdinal("CovToWallsCd");
        int earthquakeBGCd = dataReader.GetOrdinal("EarthquakeBGCd");
        int MasonryVeneerPct = dataReader.GetOrdinal("MasonryVeneerPct");
        int StormShuttersCd = dataReader.GetOrdinal("StormShuttersCd");
        int HurricaneRGInd = dataReader.GetOrdinal("HurricaneRGInd");
        int ElectricalStrength = dataReader.GetOrdinal("ElectricalStrength");
        int FusesInd = dataReader.GetOrdinal("FusesInd");
        int CircuitBInd = dataReader.GetOrdinal("CircuitBInd");
        int RoofingMIRInd = dataReader.GetOrdinal("RoofingMIRInd");

        // XSetID is the only column in this loop read with plain GetInt32; all the others go
        // through the helpers named for nullable or defaultable values.
        while (dataReader.Read())
        {
          ConstructionRow rowData = new ConstructionRow();
          rowData.XSetID = dataReader.GetInt32(xsetID);
          rowData.ParentXSETID = dataReader.GetNullableInt32(parentXSETID);
          rowData.LinkInd = dataReader.GetNullableInt32(linkInd);
          rowData.ConstCd = dataReader.GetDefaultableString(constCd);
          rowData.InsurerConstClsCd = dataReader.GetDefaultableString(insurerConstClsCd);
          rowData.ClsInterpolationPct = dataReader.GetNullableInt32(clsInterpolationPct);
          rowData.ConstBeganDt = dataReader.GetNullableDateTime(constBeganDt);
          rowData.ConstEstEndDt = dataReader.GetNullableDateTime(constEstEndDt);
          rowData.ConstCostAmt = dataReader.GetNullableDecimal(constCostAmt);
          rowData.YrBuilt = dataReader.GetNullableInt32(yrBuilt);
          rowData.FoundationCd = dataReader.GetDefaultableString(foundationCd);
          rowData.BldgCEGIInd = dataReader.GetDefaultableString(bldgCEGIInd);
          rowData.BldgCdEffGradeCd = dataReader.GetDefaultableString(bldgCdEffGradeCd);
          rowData.BldgEffGradeTcd = dataReader.GetDefaultableString(bldgEffGradeTcd);
          // The numeric reads are not uniform: BldgArea, NumStories and MasonryVeneerPct use the
          // decimal helper, while BasementArea, NumBasements and ElectricalStrength use the Int32
          // helper. The helper called for each column has to agree with that column's stored type.
          rowData.BldgArea = dataReader.GetNullableDecimal(bldgArea);
          rowData.NumStories = dataReader.GetNullableDecimal(numStories);
          rowData.NumUnits = dataReader.GetNullableInt32(numUnits);
          rowData.BasementInd = dataReader.GetDefaultableString(basementInd);
          rowData.FinishedBasementInd = dataReader.GetDefaultableString(finishedBasementInd);
          rowData.BasementArea = dataReader.GetNullableInt32(basementArea);
          rowData.NumBasements = dataReader.GetNullableInt32(numBasements);
          rowData.CovToWallsCd = dataReader.GetDefaultableString(covToWallsCd);
          rowData.EarthquakeBGCd = dataReader.GetDefaultableString(earthquakeBGCd);
          rowData.MasonryVeneerPct = dataReader.GetNullableDecimal(MasonryVeneerPct);
          rowData.StormShuttersCd = dataReader.GetDefaultableString(StormShuttersCd);
          rowData.HurricaneRGInd = dataReader.GetDefaultableString(HurricaneRGInd);
          rowData.ElectricalStrength = dataReader.GetNullableInt32(ElectricalStrength);
          rowData.FusesInd = dataReader.GetDefaultableString(FusesInd);
          rowData.CircuitBInd = dataReader.GetDefaultableString(CircuitBInd);
          rowData.RoofingMIRInd = dataReader.GetDefaultableString(RoofingMIRInd);
          
          existingXSetData.Add(rowData);
        }
      }
      return existingXSetData;
    }
  }
}
