using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Provides an XSET class to interact with the database table XSetForm.
    /// </summary>
    /// <seealso cref="XSetTableBase"/>
    public class FormLoader : XSetTableLoaderBase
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
            // No matching forms yields an empty table rather than null.
            var result = new XSetTable<FormRow>();

            // The column list must match the GetOrdinal names below; a column missing from this
            // list throws before any row is read.
            var command = new SqlCommand(
@"SELECT XSetID, ParentXSETID, LinkInd, VRefXSETID, PkgRefXSETID, IterationNo, FrmNo, FrmDesc, FrmName, FrmDataArea, CopyrightOwnerCd, EditionDt, CopyrightOwner
                FROM XSETForm
                WHERE XSETHeaderID = @XSETHeaderID");
            var param_XSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param_XSETHeaderID.Value = xsetHeaderID;

            using (var reader = database.ExecuteReader(command))
            {
                // All ordinals are taken once before the loop.
                var XSetIDOrdinal = reader.GetOrdinal("XSetID");
                var ParentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                var LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                var VRefXSETIDOrdinal = reader.GetOrdinal("VRefXSETID");
                var PkgRefXSETIDOrdinal = reader.GetOrdinal("PkgRefXSETID");
                var IterationNoOrdinal = reader.GetOrdinal("IterationNo");
                var FrmNoOrdinal = reader.GetOrdinal("FrmNo");
                var FrmDescOrdinal = reader.GetOrdinal("FrmDesc");
                var FrmNameOrdinal = reader.GetOrdinal("FrmName");
                var FrmDataAreaOrdinal = reader.GetOrdinal("FrmDataArea");
                var CopyrightOwnerCdOrdinal = reader.GetOrdinal("CopyrightOwnerCd");
                var EditionDtOrdinal = reader.GetOrdinal("EditionDt");
                var CopyrightOwnerOrdinal = reader.GetOrdinal("CopyrightOwner");
                while (reader.Read())
                {
                    var row = new FormRow();
                    // XSetID is read as a non-null Int32; a null value throws.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(ParentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    // VRefXSETID and PkgRefXSETID are nullable XSET IDs, so null here means the
                    // reference is absent.
                    row.VRefXSETID = reader.GetNullableInt32(VRefXSETIDOrdinal);
                    row.PkgRefXSETID = reader.GetNullableInt32(PkgRefXSETIDOrdinal);
                    row.IterationNo = reader.GetNullableInt32(IterationNoOrdinal);
                    row.FrmNo = reader.GetDefaultableString(FrmNoOrdinal);
                    row.FrmDesc = reader.GetDefaultableString(FrmDescOrdinal);
                    row.FrmName = reader.GetDefaultableString(FrmNameOrdinal);
                    row.FrmDataArea = reader.GetDefaultableString(FrmDataAreaOrdinal);
                    row.CopyrightOwnerCd = reader.GetDefaultableString(CopyrightOwnerCdOrdinal);
                    // A missing edition date stays null rather than becoming a default date.
                    row.EditionDt = reader.GetNullableDateTime(EditionDtOrdinal);
                    row.CopyrightOwner = reader.GetDefaultableString(CopyrightOwnerOrdinal);

                    result.Add(row);
                }
            }

            return result;
        }
    }
}
