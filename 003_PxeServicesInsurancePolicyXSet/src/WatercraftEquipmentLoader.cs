/*
 * Reads the equipment records belonging to one XSet header from XSETWatercraftEquipment and
 * returns them as an XSetTable of WatercraftEquipmentRow, one row per record. It follows the same
 * query, ordinal and mapping steps as the watercraft loader.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System;

    using SISNetUtilities;

    public class WatercraftEquipmentLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var xsetWatercraftEquipmentTable = new XSetTable<WatercraftEquipmentRow>();
            // Here the link column is ParentXSETID rather than RefXSETID. The eight columns give
            // ordinals 0 for XSetID through 7 for Value.
            var sql =
                "SELECT XSetID, ParentXSETID, LinkInd, Type, TypeName, Quantity, Description, Value\r\n                FROM XSETWatercraftEquipment\r\n                WHERE XSETHeaderID = @XSETHeaderID";
            var cmd = new System.Data.SqlClient.SqlCommand(sql);
            var XSETHeaderIDSqlParamater = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            XSETHeaderIDSqlParamater.Value = xsetHeaderID;
            using (var reader = database.ExecuteReader(cmd))
            {
                // GetOrdinal is given the same names as the SELECT list, so renaming a column in
                // one place but not the other breaks the lookup before any row is built.
                int XSetIDOrdinal = reader.GetOrdinal("XSetID");
                int ParentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                int TypeOrdinal = reader.GetOrdinal("Type");
                int TypeNameOrdinal = reader.GetOrdinal("TypeName");
                int QuantityOrdinal = reader.GetOrdinal("Quantity");
                int DescriptionOrdinal = reader.GetOrdinal("Description");
                int ValueOrdinal = reader.GetOrdinal("Value");

                while (reader.Read())
                {
                    // Quantity is read as a nullable Int32 and Value as a nullable decimal. The
                    // text columns Type, TypeName and Description use the defaultable string
                    // helper.
                    var row = new WatercraftEquipmentRow
                                   {
                                       XSetID = reader.GetInt32(XSetIDOrdinal),
                                       ParentXSETID = reader.GetNullableInt32(ParentXSETIDOrdinal),
                                       LinkInd = reader.GetNullableInt32(LinkIndOrdinal),
                                       Type = reader.GetDefaultableString(TypeOrdinal),
                                       TypeName = reader.GetDefaultableString(TypeNameOrdinal),
                                       Quantity = reader.GetNullableInt32(QuantityOrdinal),
                                       Description = reader.GetDefaultableString(DescriptionOrdinal),
                                       Value = reader.GetNullableDecimal(ValueOrdinal)
                                   };
                    xsetWatercraftEquipmentTable.Add(row);
                }
            }

            return xsetWatercraftEquipmentTable;
        }
    }
}
