/*
 * Loads the XSETEmployeeCategory rows for one XSet header into an XSetTable of
 * EmployeeCategoryRow, reading five columns per record through ordinals resolved once before the
 * loop.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class EmployeeCategoryLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<EmployeeCategoryRow>();
            // Each row carries a ParentXSETID. XSETHeaderID only filters the rows and is not
            // selected.
            var command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, CategoryCd, EmpCount
                FROM XSETEmployeeCategory
                WHERE XSETHeaderID = @XSETHeaderID");
            var xsetHeaderIDParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIDParam.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(command))
            {
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int parentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int categoryCdOrdinal = reader.GetOrdinal("CategoryCd");
                // EmpCount is the fifth column, ordinal 4. All ordinals must exist in the result
                // set, or GetOrdinal throws.
                int empCountOrdinal = reader.GetOrdinal("EmpCount");

                while (reader.Read())
                {
                    var row = new EmployeeCategoryRow();

                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(parentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.CategoryCd = reader.GetDefaultableString(categoryCdOrdinal);
                    // EmpCount uses the nullable integer helper, so a category without a count
                    // still produces a row.
                    row.EmpCount = reader.GetNullableInt32(empCountOrdinal);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
