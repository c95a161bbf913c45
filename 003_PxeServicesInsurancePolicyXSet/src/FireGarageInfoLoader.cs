using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Provides an XSET class to interact with the database table XSetFireGarageInfo.
    /// </summary>
    /// <seealso cref="XSetTableBase"/>
    public class FireGarageInfoLoader : XSetTableLoaderBase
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
            // The table exists before the query runs, so no matching rows gives an empty table,
            // never null.
            var result = new XSetTable<FireGarageInfoRow>();

            // This is the widest select among the building loaders; each column here must have a
            // matching ordinal lookup and row assignment below, or GetOrdinal throws.
            var command = new SqlCommand(
@"SELECT XSetID, ParentXSETID, LinkInd, Type, NumFirePlaceGarage, TypeCd, SurfaceArea, NumHearthVeh, NumChimneys, AttachedInd, BasementUGInd, WoodInsert, BaseCostAmt, FireplaceGarageInd
                FROM XSETFireGarageInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            var param_XSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param_XSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                // Ordinals are taken once, ahead of the read loop, to avoid a name lookup per
                // column per row.
                var XSetIDOrdinal = reader.GetOrdinal("XSetID");
                var ParentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                var LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                var TypeOrdinal = reader.GetOrdinal("Type");
                var NumFirePlaceGarageOrdinal = reader.GetOrdinal("NumFirePlaceGarage");
                var TypeCdOrdinal = reader.GetOrdinal("TypeCd");
                var SurfaceAreaOrdinal = reader.GetOrdinal("SurfaceArea");
                var NumHearthVehOrdinal = reader.GetOrdinal("NumHearthVeh");
                var NumChimneysOrdinal = reader.GetOrdinal("NumChimneys");
                var AttachedIndOrdinal = reader.GetOrdinal("AttachedInd");
                var BasementUGIndOrdinal = reader.GetOrdinal("BasementUGInd");
                var WoodInsertOrdinal = reader.GetOrdinal("WoodInsert");
                var BaseCostAmtOrdinal = reader.GetOrdinal("BaseCostAmt");
                var FireplaceGarageIndOrdinal = reader.GetOrdinal("FireplaceGarageInd");


                while (reader.Read())
                {
                    var row = new FireGarageInfoRow();
                    // XSetID has no null handling; a null value throws during the read.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(ParentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.Type = reader.GetDefaultableString(TypeOrdinal);
                    row.NumFirePlaceGarage = reader.GetNullableInt32(NumFirePlaceGarageOrdinal);
                    row.TypeCd = reader.GetDefaultableString(TypeCdOrdinal);
                    row.SurfaceArea = reader.GetNullableDecimal(SurfaceAreaOrdinal);
                    row.NumHearthVeh = reader.GetNullableInt32(NumHearthVehOrdinal);
                    row.NumChimneys = reader.GetNullableInt32(NumChimneysOrdinal);
                    // AttachedInd, BasementUGInd and FireplaceGarageInd are read as strings, while
                    // WoodInsert is read as a nullable Int32; the column types must match these
                    // reads.
                    row.AttachedInd = reader.GetDefaultableString(AttachedIndOrdinal);
                    row.BasementUGInd = reader.GetDefaultableString(BasementUGIndOrdinal);
                    row.WoodInsert = reader.GetNullableInt32(WoodInsertOrdinal);
                    // A missing base cost stays null rather than becoming zero.
                    row.BaseCostAmt = reader.GetNullableDecimal(BaseCostAmtOrdinal);
                    row.FireplaceGarageInd = reader.GetDefaultableString(FireplaceGarageIndOrdinal);

                    result.Add(row);
                }
            }

            return result;
        }
    }
}
