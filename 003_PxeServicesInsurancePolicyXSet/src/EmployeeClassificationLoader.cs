/*
 * Loads the XSETEmployeeClassification rows for one XSet header into an XSetTable of
 * EmployeeClassificationRow. Unlike the neighbouring loaders, it selects no parent or reference
 * ID, only XSetID, LinkInd and four integer totals.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class EmployeeClassificationLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<EmployeeClassificationRow>();
            // The select list has six columns, ordinals 0 to 5, with no ParentXSETID or RefXSETID.
            var command = new SqlCommand(@"SELECT XSetID, LinkInd, TotalOfficers, TotalNonOfficerEmp, TotalRetailLoc, OtherClsLoc
                FROM XSETEmployeeClassification
                WHERE XSETHeaderID = @XSETHeaderID");
            var xsetHeaderIDParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            xsetHeaderIDParam.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(command))
            {
                // These ordinals are resolved once, before any Read, and a missing name makes
                // GetOrdinal throw at this point.
                int xsetIDOrdinal = reader.GetOrdinal("XSetID");
                int linkIndOrdinal = reader.GetOrdinal("LinkInd");
                int totalOfficersOrdinal = reader.GetOrdinal("TotalOfficers");
                int totalNonOfficerEmpOrdinal = reader.GetOrdinal("TotalNonOfficerEmp");
                int totalRetailLocOrdinal = reader.GetOrdinal("TotalRetailLoc");
                int otherClsLocOrdinal = reader.GetOrdinal("OtherClsLoc");

                while (reader.Read())
                {
                    var row = new EmployeeClassificationRow();

                    // XSetID is read with GetInt32 and so must be non-null. The remaining five
                    // columns all use GetNullableInt32.
                    row.XSetID = reader.GetInt32(xsetIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(linkIndOrdinal);
                    row.TotalOfficers = reader.GetNullableInt32(totalOfficersOrdinal);
                    row.TotalNonOfficerEmp = reader.GetNullableInt32(totalNonOfficerEmpOrdinal);
                    row.TotalRetailLoc = reader.GetNullableInt32(totalRetailLocOrdinal);
                    // OtherClsLoc is the last column, ordinal 5. After it the row is appended in
                    // reader order, and the table is returned once the reader is disposed.
                    row.OtherClsLoc = reader.GetNullableInt32(otherClsLocOrdinal);

                    table.Add(row);
                }
            }

            return table;
        }
    }
}
