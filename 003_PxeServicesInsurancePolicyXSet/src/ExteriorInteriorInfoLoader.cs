using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Provides an XSET class to interact with the database table XSetExteriorInteriorInfo.
    /// </summary>
    /// <seealso cref="XSetTableBase"/>
    public class ExteriorInteriorInfoLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Performs the specified database query and returns a specialized view of the results.
        /// </summary> 
        /// <param name="database">The database containing the data to be loaded into the returned table.</param>
        /// <param name="xsetHeaderID">The ID of the XSET header the XSET data should be loaded for.</param>
        /// <returns>The XSET table that has results of the specified query plus its smarts.</returns>
        /// <seealso cref="XSetTableBase" />
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            // The table is created before the query runs, so a header with no matching records
            // still returns an empty table rather than null.
            var result = new XSetTable<ExteriorInteriorInfoRow>();

            // The column list must stay in step with the ordinal lookups below; a column dropped
            // here makes its GetOrdinal call throw before any row is read.
            var command = new SqlCommand(
@"SELECT XSetID, ParentXSETID, LinkInd, Type, ConstQualityCd, TypeCd, MaterialCd, MaterialPct, BaseCostAmt
                FROM XSETExteriorInteriorInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header ID is sent as a typed Int parameter rather than joined into the SQL text,
            // so the query text stays fixed for every header.
            var param_XSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param_XSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                // Ordinals are looked up once, before the loop, so each row is read by position
                // instead of repeating a name lookup per column.
                var XSetIDOrdinal = reader.GetOrdinal("XSetID");
                var ParentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                var LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                var TypeOrdinal = reader.GetOrdinal("Type");
                var ConstQualityCdOrdinal = reader.GetOrdinal("ConstQualityCd");
                var TypeCdOrdinal = reader.GetOrdinal("TypeCd");
                var MaterialCdOrdinal = reader.GetOrdinal("MaterialCd");
                var MaterialPctOrdinal = reader.GetOrdinal("MaterialPct");
                var BaseCostAmtOrdinal = reader.GetOrdinal("BaseCostAmt");


                while (reader.Read())
                {
                    var row = new ExteriorInteriorInfoRow();
                    // XSetID is read without a null check, so the column is expected never to be
                    // null; a null here throws.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(ParentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    // String columns go through GetDefaultableString while numeric columns keep
                    // null as a nullable value.
                    row.Type = reader.GetDefaultableString(TypeOrdinal);
                    row.ConstQualityCd = reader.GetDefaultableString(ConstQualityCdOrdinal);
                    row.TypeCd = reader.GetDefaultableString(TypeCdOrdinal);
                    row.MaterialCd = reader.GetDefaultableString(MaterialCdOrdinal);
                    row.MaterialPct = reader.GetNullableDecimal(MaterialPctOrdinal);
                    row.BaseCostAmt = reader.GetNullableDecimal(BaseCostAmtOrdinal);

                    result.Add(row);
                }
            }

            return result;
        }
    }
}
