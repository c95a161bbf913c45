/*
 * Loads the XSETPorchInfo records of one header id into a table of PorchInfoRow objects. It runs a
 * parameterized SELECT through the given CDatabase, looks up column indexes once before reading,
 * and copies each record into a new row before returning the table.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System;

    public class PorchInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<PorchInfoRow> table = new XSetTable<PorchInfoRow>();
            // Besides XSetID, each record carries a nullable ParentXSETID. This loader copies that
            // value as is and does not resolve it against any other table. The selected names must
            // match the GetOrdinal calls below.
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, BasementInd, SurfaceArea, SurfaceAreaUnitCd, StoopArea, NumPorches, NumStories, PorchTcd, BreezewayTcd, FoundationCd, BaseCostAmt, Type\r\n                FROM XSETPorchInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter.Value = xsetHeaderID;
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                // Indexes are fetched once per call, before the first Read. A column missing from
                // the result makes GetOrdinal throw, so no partial table is returned.
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalParentXSETID = reader.GetOrdinal("ParentXSETID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalBasementInd = reader.GetOrdinal("BasementInd");
                int ordinalSurfaceArea = reader.GetOrdinal("SurfaceArea");
                int ordinalSurfaceAreaUnitCd = reader.GetOrdinal("SurfaceAreaUnitCd");
                int ordinalStoopArea = reader.GetOrdinal("StoopArea");
                int ordinalNumPorches = reader.GetOrdinal("NumPorches");
                int ordinalNumStories = reader.GetOrdinal("NumStories");
                int ordinalPorchTcd = reader.GetOrdinal("PorchTcd");
                int ordinalBreezewayTcd = reader.GetOrdinal("BreezewayTcd");
                int ordinalFoundationCd = reader.GetOrdinal("FoundationCd");
                int ordinalBaseCostAmt = reader.GetOrdinal("BaseCostAmt");
                int ordinalType = reader.GetOrdinal("Type");
                // With no matching records the loop body never runs, and Load returns the empty
                // table created above.
                while (reader.Read())
                {
                    PorchInfoRow row = new PorchInfoRow();
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    // ParentXSETID goes through the nullable Int32 helper, so a record without a
                    // parent is accepted. XSetID, on the line above, is read with plain GetInt32
                    // and must be present.
                    row.ParentXSETID = DataReaderExtender.GetNullableInt32(reader, ordinalParentXSETID);
                    row.LinkInd = DataReaderExtender.GetNullableInt32(reader, ordinalLinkInd);
                    row.BasementInd = DataReaderExtender.GetDefaultableString(reader, ordinalBasementInd);
                    // Numeric columns use different helpers. SurfaceArea and NumStories are
                    // decimals, while StoopArea and NumPorches are Int32. A change to any of these
                    // columns' SQL types needs the matching helper here.
                    row.SurfaceArea = DataReaderExtender.GetNullableDecimal(reader, ordinalSurfaceArea);
                    row.SurfaceAreaUnitCd = DataReaderExtender.GetDefaultableString(reader, ordinalSurfaceAreaUnitCd);
                    row.StoopArea = DataReaderExtender.GetNullableInt32(reader, ordinalStoopArea);
                    row.NumPorches = DataReaderExtender.GetNullableInt32(reader, ordinalNumPorches);
                    row.NumStories = DataReaderExtender.GetNullableDecimal(reader, ordinalNumStories);
                    row.PorchTcd = DataReaderExtender.GetDefaultableString(reader, ordinalPorchTcd);
                    row.BreezewayTcd = DataReaderExtender.GetDefaultableString(reader, ordinalBreezewayTcd);
                    row.FoundationCd = DataReaderExtender.GetDefaultableString(reader, ordinalFoundationCd);
                    row.BaseCostAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalBaseCostAmt);
                    row.Type = DataReaderExtender.GetDefaultableString(reader, ordinalType);
                    // Rows enter the table in reader order, which the query does not fix, having
                    // no ORDER BY.
                    table.Add(row);
                }
            }
            // Returned as the base type. The concrete table holds PorchInfoRow items.
            return table;
        }
    }
}
