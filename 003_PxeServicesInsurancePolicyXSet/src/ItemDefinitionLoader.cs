/*
 * Loads the XSETItemDefinition rows of one XSet header into an XSetTable<ItemDefinitionRow>. Load
 * issues one parameterised SELECT of twenty-four columns and resolves every ordinal before
 * reading. For each reader row it fills a new ItemDefinitionRow, mostly with strings, using
 * nullable ints for ids and years and nullable DateTimes for the registration dates. Rows link to
 * a parent and a package through nullable ids, which are copied as read and not resolved here.
 */
using SISNetUtilities;
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
    public class ItemDefinitionLoader : XSetTableLoaderBase
    {
        #region XSetTableLoaderBase Members

        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<ItemDefinitionRow> xsetTable = new XSetTable<ItemDefinitionRow>();

            // Adding a column means changing three places together: this SELECT list, an ordinal
            // lookup and an assignment in the loop. A name that is looked up but not selected
            // makes GetOrdinal fail before any row is read.
            SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, PKGRefXSETID, ItemTcd, Manufacturer, Model, SerialIDNo, ModelYr, ItemDesc, ManufacturerCd, ModelCd, BodyTcd, ChassisSerialNo, EngineSerialNo, TransmissionSerialNo, LeasedInd, RegTcd, RegId, RegEffDt, RegExpDt, StateCd, Country, LastRegYr
                FROM XSETItemDefinition
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter prm;

            prm = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            prm.Value = xsetHeaderID;

            // Disposing the reader at the end of the using block releases it even if a conversion
            // throws partway through a row; in that case the exception propagates and the partly
            // filled table is never returned.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int pKGRefXSETIDOrdinal = reader.GetOrdinal("PKGRefXSETID");
                int itemTcdOrdinal = reader.GetOrdinal("ItemTcd");
                int manufacturerOrdinal = reader.GetOrdinal("Manufacturer");
                int modelOrdinal = reader.GetOrdinal("Model");
                int serialIDNoOrdinal = reader.GetOrdinal("SerialIDNo");
                int modelYrOrdinal = reader.GetOrdinal("ModelYr");
                int itemDescOrdinal = reader.GetOrdinal("ItemDesc");
                int manufacturerCdOrdinal = reader.GetOrdinal("ManufacturerCd");
                int modelCdOrdinal = reader.GetOrdinal("ModelCd");
                int bodyTcdOrdinal = reader.GetOrdinal("BodyTcd");
                int chassisSerialNoOrdinal = reader.GetOrdinal("ChassisSerialNo");
                int engineSerialNoOrdinal = reader.GetOrdinal("EngineSerialNo");
                int transmissionSerialNoOrdinal = reader.GetOrdinal("TransmissionSerialNo");
                int leasedIndOrdinal = reader.GetOrdinal("LeasedInd");
                int regTcdOrdinal = reader.GetOrdinal("RegTcd");
                int regIdOrdinal = reader.GetOrdinal("RegId");
                int regEffDtOrdinal = reader.GetOrdinal("RegEffDt");
                int regExpDtOrdinal = reader.GetOrdinal("RegExpDt");
                int stateCdOrdinal = reader.GetOrdinal("StateCd");
                int countryOrdinal = reader.GetOrdinal("Country");
                int lastRegYrOrdinal = reader.GetOrdinal("LastRegYr");

                while (reader.Read())
                {
                    ItemDefinitionRow row = new ItemDefinitionRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.PKGRefXSETID = reader.GetNullableInt32(pKGRefXSETIDOrdinal);
                    row.ItemTcd = reader.GetDefaultableString(itemTcdOrdinal);
                    row.Manufacturer = reader.GetDefaultableString(manufacturerOrdinal);
                    row.Model = reader.GetDefaultableString(modelOrdinal);
                    row.SerialIDNo = reader.GetDefaultableString(serialIDNoOrdinal);
                    // ModelYr here and LastRegYr at the end are the only year fields, and both are
                    // read as nullable ints rather than as dates.
                    row.ModelYr = reader.GetNullableInt32(modelYrOrdinal);
                    row.ItemDesc = reader.GetDefaultableString(itemDescOrdinal);
                    row.ManufacturerCd = reader.GetDefaultableString(manufacturerCdOrdinal);
                    row.ModelCd = reader.GetDefaultableString(modelCdOrdinal);
                    row.BodyTcd = reader.GetDefaultableString(bodyTcdOrdinal);
                    row.ChassisSerialNo = reader.GetDefaultableString(chassisSerialNoOrdinal);
                    row.EngineSerialNo = reader.GetDefaultableString(engineSerialNoOrdinal);
                    row.TransmissionSerialNo = reader.GetDefaultableString(transmissionSerialNoOrdinal);
                    // LeasedInd is an indicator held as a string, not a bool, so callers compare
                    // its code text.
                    row.LeasedInd = reader.GetDefaultableString(leasedIndOrdinal);
                    row.RegTcd = reader.GetDefaultableString(regTcdOrdinal);
                    row.RegId = reader.GetDefaultableString(regIdOrdinal);
                    // RegEffDt and RegExpDt are read separately; Load does not check that the
                    // effective date comes before the expiry date.
                    row.RegEffDt = reader.GetNullableDateTime(regEffDtOrdinal);
                    row.RegExpDt = reader.GetNullableDateTime(regExpDtOrdinal);
                    row.StateCd = reader.GetDefaultableString(stateCdOrdinal);
                    row.Country = reader.GetDefaultableString(countryOrdinal);
                    row.LastRegYr = reader.GetNullableInt32(lastRegYrOrdinal);

                    xsetTable.Add(row);
                }
            }
            return xsetTable;
        }

        #endregion
    }
}
