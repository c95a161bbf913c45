/*
 * Loads the XSETThreeWallAddition records for one XSET header into an XSetTable of
 * ThreeWallAdditionRow. Each record's eight columns are mapped through ordinals looked up once,
 * before the read loop.
 */
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class ThreeWallAdditionLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // AddArea and AddTypeAmt are the only numeric columns after the links. The category,
            // story and basement columns are codes or indicators kept as strings.
            const string sqlSelect = @"SELECT XSetID, ParentXSETID, LinkInd, CategoryCd, StoryCd, BasementInd, AddArea, AddTypeAmt
                FROM XSETThreeWallAddition
                WHERE XSETHeaderID = @XSETHeaderID";

            SqlCommand sqlCommand = new SqlCommand(sqlSelect);

            SqlParameter sqlParameter = sqlCommand.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            sqlParameter.Value = xsetHeaderID;

            XSetTable<ThreeWallAdditionRow> table = new XSetTable<ThreeWallAdditionRow>();
            // The reader is disposed at the end of this block, before the table is returned, and
            // also when a row fails to map.
            using (System.Data.IDataReader dataReader = database.ExecuteReader(sqlCommand))
            {
                int idxXSetID = dataReader.GetOrdinal("XSetID");
                int idxParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int idxLinkInd = dataReader.GetOrdinal("LinkInd");
                int idxCategoryCd = dataReader.GetOrdinal("CategoryCd");
                int idxStoryCd = dataReader.GetOrdinal("StoryCd");
                int idxBasementInd = dataReader.GetOrdinal("BasementInd");
                int idxAddArea = dataReader.GetOrdinal("AddArea");
                int idxAddTypeAmt = dataReader.GetOrdinal("AddTypeAmt");

                while (dataReader.Read())
                {
                    ThreeWallAdditionRow row = new ThreeWallAdditionRow();

                    // A NULL XSetID would stop the load, because it is read without the nullable
                    // reader.
                    row.XSetID = dataReader.GetInt32(idxXSetID);
                    row.ParentXSETID = dataReader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = dataReader.GetNullableInt32(idxLinkInd);
                    row.CategoryCd = dataReader.GetDefaultableString(idxCategoryCd);
                    row.StoryCd = dataReader.GetDefaultableString(idxStoryCd);
                    row.BasementInd = dataReader.GetDefaultableString(idxBasementInd);
                    // AddArea is an Int32 while AddTypeAmt is a decimal, so the area holds whole
                    // units and the amount may carry fractions.
                    row.AddArea = dataReader.GetNullableInt32(idxAddArea);
                    row.AddTypeAmt = dataReader.GetNullableDecimal(idxAddTypeAmt);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
