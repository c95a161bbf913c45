/*
 * Reads the XSETDwellInspectionValuation records for one XSETHeaderID into an XSetTable of
 * DwellInspectionValuationRow. At 38 columns it is the widest of these loaders, but it follows the
 * same path. An empty table is created, and a SELECT filtered by an Int parameter runs through the
 * CDatabase object's ExecuteReader. Each column's ordinal is resolved once, and each record is
 * copied into a new row and appended before the table is returned through the XSetTableBase type.
 * With no matching records the table comes back empty.
 */
using PxeServices;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class DwellInspectionValuationLoader : XSetTableLoaderBase
    {

        public override XSetTableBase Load( SISNetUtilities.CDatabase database, int xsetHeaderID )
        {
            XSetTable<DwellInspectionValuationRow> table = new XSetTable<DwellInspectionValuationRow>();

            // Each of the 38 names in this list has one GetOrdinal call and one assignment below.
            // Adding or removing a column means editing all three places. A looked-up name that is
            // missing from the SELECT makes GetOrdinal throw before any row is read.
            SqlCommand cmd = new SqlCommand( 
                "SELECT XSetID, RefXSETID, LinkInd, PkgRefXSETID, AirCondCd, DwellStyleCd, ConstStyleCd, DwellValuationDt, EstmReplCostAmt, EvaluationMethodCd, GeneralShapeCd, GroundFlrArea, HeatSrcPrimaryCd, HeatSrcSupplementalCd, NumCorners, NumFamilies, NumStoriesInDwellingCd, TotalArea, ValuationProviderCd, InspectionDt, InspectionRptSrcCd, MarketValAmt, MarketValDt, PhotographObtainedInd, Perimeter, BaseCostAmt, AddFeaturesAmt, ClsLocMultiplier, DepreciationAmt, TotalBuiltInsAmt, TotalLIAmt, PatioFoundationInd, BasementRecInd, ResidenceCondCd, InspectedBy, ConstructionClsCd, AirCondCostAmt, AgentInspectionDt\r\n                " +
                "FROM XSETDwellInspectionValuation\r\n                " +
                "WHERE XSETHeaderID = @XSETHeaderID" );

            // The header ID is bound as an Int parameter rather than written into the SQL text, so
            // the command text is the same for every header.
            SqlParameter param1 = cmd.Parameters.Add( "@XSETHeaderID", SqlDbType.Int );
            param1.Value = xsetHeaderID;

            // The using block closes the reader even when a getter throws mid-row. The exception
            // then leaves Load, and no table is returned.
            using( IDataReader reader = database.ExecuteReader( cmd ) )
            {

                // Resolving the ordinals here, once per call, means the loop does index lookups
                // for all 38 columns on every record instead of name lookups.
                int ordXSetID = reader.GetOrdinal( "XSetID" );
                int ordRefXSETID = reader.GetOrdinal( "RefXSETID" );
                int ordLinkInd = reader.GetOrdinal( "LinkInd" );
                int ordPkgRefXSETID = reader.GetOrdinal( "PkgRefXSETID" );
                int ordAirCondCd = reader.GetOrdinal( "AirCondCd" );
                int ordDwellStyleCd = reader.GetOrdinal( "DwellStyleCd" );
                int ordConstStyleCd = reader.GetOrdinal( "ConstStyleCd" );
                int ordDwellValuationDt = reader.GetOrdinal( "DwellValuationDt" );
                int ordEstmReplCostAmt = reader.GetOrdinal( "EstmReplCostAmt" );
                int ordEvaluationMethodCd = reader.GetOrdinal( "EvaluationMethodCd" );
                int ordGeneralShapeCd = reader.GetOrdinal( "GeneralShapeCd" );
                int ordGroundFlrArea = reader.GetOrdinal( "GroundFlrArea" );
                int ordHeatSrcPrimaryCd = reader.GetOrdinal( "HeatSrcPrimaryCd" );
                int ordHeatSrcSupplementalCd = reader.GetOrdinal( "HeatSrcSupplementalCd" );
                int ordNumCorners = reader.GetOrdinal( "NumCorners" );
                int ordNumFamilies = reader.GetOrdinal( "NumFamilies" );
                int ordNumStoriesInDwellingCd = reader.GetOrdinal( "NumStoriesInDwellingCd" );
                int ordTotalArea = reader.GetOrdinal( "TotalArea" );
                int ordValuationProviderCd = reader.GetOrdinal( "ValuationProviderCd" );
                int ordInspectionDt = reader.GetOrdinal( "InspectionDt" );
                int ordInspectionRptSrcCd = reader.GetOrdinal( "InspectionRptSrcCd" );
                int ordMarketValAmt = reader.GetOrdinal( "MarketValAmt" );
                int ordMarketValDt = reader.GetOrdinal( "MarketValDt" );
                int ordPhotographObtainedInd = reader.GetOrdinal( "PhotographObtainedInd" );
                int ordPerimeter = reader.GetOrdinal( "Perimeter" );
                int ordBaseCostAmt = reader.GetOrdinal( "BaseCostAmt" );
                int ordAddFeaturesAmt = reader.GetOrdinal( "AddFeaturesAmt" );
                int ordClsLocMultiplier = reader.GetOrdinal( "ClsLocMultiplier" );
                int ordDepreciationAmt = reader.GetOrdinal( "DepreciationAmt" );
                int ordTotalBuiltInsAmt = reader.GetOrdinal( "TotalBuiltInsAmt" );
                int ordTotalLIAmt = reader.GetOrdinal( "TotalLIAmt" );
                int ordPatioFoundationInd = reader.GetOrdinal( "PatioFoundationInd" );
                int ordBasementRecInd = reader.GetOrdinal( "BasementRecInd" );
                int ordResidenceCondCd = reader.GetOrdinal( "ResidenceCondCd" );
                int ordInspectedBy = reader.GetOrdinal( "InspectedBy" );
                int ordConstructionClsCd = reader.GetOrdinal( "ConstructionClsCd" );
                int ordAirCondCostAmt = reader.GetOrdinal( "AirCondCostAmt" );
                int ordAgentInspectionDt = reader.GetOrdinal( "AgentInspectionDt" );

                // Each Read advances to the next record. Rows are appended in reader order, which
                // the query does not fix because it has no ORDER BY.
                while( reader.Read() )
                {
                    DwellInspectionValuationRow row = new DwellInspectionValuationRow();

                    // XSetID is the only column read with a non-nullable getter. The rest go
                    // through Nullable or Defaultable helpers chosen per column type.
                    row.XSetID = reader.GetInt32( ordXSetID );
                    row.RefXSETID = reader.GetNullableInt32( ordRefXSETID );
                    row.LinkInd = reader.GetNullableInt32( ordLinkInd );
                    // The column and property are spelled PkgRefXSETID here, while the other
                    // loaders with this field use PKGRefXSETID.
                    row.PkgRefXSETID = reader.GetNullableInt32( ordPkgRefXSETID );
                    row.AirCondCd = reader.GetDefaultableString( ordAirCondCd );
                    row.DwellStyleCd = reader.GetDefaultableString( ordDwellStyleCd );
                    row.ConstStyleCd = reader.GetDefaultableString( ordConstStyleCd );
                    // Four date columns use the nullable DateTime helper: DwellValuationDt,
                    // InspectionDt, MarketValDt and AgentInspectionDt.
                    row.DwellValuationDt = reader.GetNullableDateTime( ordDwellValuationDt );
                    row.EstmReplCostAmt = reader.GetNullableDecimal( ordEstmReplCostAmt );
                    row.EvaluationMethodCd = reader.GetDefaultableString( ordEvaluationMethodCd );
                    row.GeneralShapeCd = reader.GetDefaultableString( ordGeneralShapeCd );
                    // GroundFlrArea, TotalArea and Perimeter are read as integers. Every Amt
                    // column and ClsLocMultiplier use the nullable decimal helper instead.
                    row.GroundFlrArea = reader.GetNullableInt32( ordGroundFlrArea );
                    row.HeatSrcPrimaryCd = reader.GetDefaultableString( ordHeatSrcPrimaryCd );
                    row.HeatSrcSupplementalCd = reader.GetDefaultableString( ordHeatSrcSupplementalCd );
                    row.NumCorners = reader.GetNullableInt32( ordNumCorners );
                    row.NumFamilies = reader.GetNullableInt32( ordNumFamilies );
                    // NumStoriesInDwellingCd is read as a string, unlike NumCorners and
                    // NumFamilies, so it holds a code rather than a count.
                    row.NumStoriesInDwellingCd = reader.GetDefaultableString( ordNumStoriesInDwellingCd );
                    row.TotalArea = reader.GetNullableInt32( ordTotalArea );
                    row.ValuationProviderCd = reader.GetDefaultableString( ordValuationProviderCd );
                    row.InspectionDt = reader.GetNullableDateTime( ordInspectionDt );
                    row.InspectionRptSrcCd = reader.GetDefaultableString( ordInspectionRptSrcCd );
                    row.MarketValAmt = reader.GetNullableDecimal( ordMarketValAmt );
                    row.MarketValDt = reader.GetNullableDateTime( ordMarketValDt );
                    row.PhotographObtainedInd = reader.GetDefaultableString( ordPhotographObtainedInd );
                    row.Perimeter = reader.GetNullableInt32( ordPerimeter );
                    row.BaseCostAmt = reader.GetNullableDecimal( ordBaseCostAmt );
                    row.AddFeaturesAmt = reader.GetNullableDecimal( ordAddFeaturesAmt );
                    row.ClsLocMultiplier = reader.GetNullableDecimal( ordClsLocMultiplier );
                    row.DepreciationAmt = reader.GetNullableDecimal( ordDepreciationAmt );
                    row.TotalBuiltInsAmt = reader.GetNullableDecimal( ordTotalBuiltInsAmt );
                    row.TotalLIAmt = reader.GetNullableDecimal( ordTotalLIAmt );
                    row.PatioFoundationInd = reader.GetDefaultableString( ordPatioFoundationInd );
                    row.BasementRecInd = reader.GetDefaultableString( ordBasementRecInd );
                    row.ResidenceCondCd = reader.GetDefaultableString( ordResidenceCondCd );
                    row.InspectedBy = reader.GetDefaultableString( ordInspectedBy );
                    row.ConstructionClsCd = reader.GetDefaultableString( ordConstructionClsCd );
                    row.AirCondCostAmt = reader.GetNullableDecimal( ordAirCondCostAmt );
                    row.AgentInspectionDt = reader.GetNullableDateTime( ordAgentInspectionDt );

                    table.Add( row );
                }
            }

            // The table is returned whether or not any record matched, so callers get an empty
            // table rather than null for a header with no valuation records.
            return table;
        }
    }
}
