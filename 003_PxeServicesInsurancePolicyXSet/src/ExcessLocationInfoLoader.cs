/*
 * Loads XSETExcessLocationInfo rows for one header into ExcessLocationInfoRow objects. Each row
 * carries RefXSETID and PKGRefXSETID keys plus payroll, sales, employee count and an operations
 * description. The rows are returned in an XSetTable built by the same query, ordinal and copy
 * loop as the sibling loaders.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using PxeServices;
    using SISNetUtilities;
    using System.Data;
    using System.Data.SqlClient;

    public class ExcessLocationInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<ExcessLocationInfoRow> table = new XSetTable<ExcessLocationInfoRow>();

            //
            // Load rows from database
            //
            var command = new SqlCommand(
@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, AnnPayrollAmt, AnnGrsSalesAmt, AnnForeignGrsSalesAmt, NumEmp, OperationsDesc
                FROM XSETExcessLocationInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            var idParam = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            idParam.Value = xsetHeaderID;

            using (var r = database.ExecuteReader(command))
            {
                // Ordinals come from the reader's schema, which is available before the first
                // Read, so they are fetched once and reused for every row.
                int xsetID                      = r.GetOrdinal("XSetID");
                int refXSETID                   = r.GetOrdinal("RefXSETID");
                int linkInd                     = r.GetOrdinal("LinkInd");
                int pKGRefXSETID                = r.GetOrdinal("PKGRefXSETID");
                int annPayrollAmt               = r.GetOrdinal("AnnPayrollAmt");
                int annGrsSalesAmt              = r.GetOrdinal("AnnGrsSalesAmt");
                int annForeignGrsSalesAmt       = r.GetOrdinal("AnnForeignGrsSalesAmt");
                int numEmp                      = r.GetOrdinal("NumEmp");
                int operationsDesc              = r.GetOrdinal("OperationsDesc");

                while (r.Read())
                {
                    var row = new ExcessLocationInfoRow();
                    row.XSetID                  = r.GetInt32(xsetID);
                    row.RefXSETID               = r.GetNullableInt32(refXSETID);
                    row.LinkInd                 = r.GetNullableInt32(linkInd);
                    row.PKGRefXSETID            = r.GetNullableInt32(pKGRefXSETID);
                    // AnnPayrollAmt uses the Int32 getter while the two gross sales amounts use
                    // decimal, so each getter must keep matching its column's type.
                    row.AnnPayrollAmt           = r.GetNullableInt32(annPayrollAmt);
                    row.AnnGrsSalesAmt          = r.GetNullableDecimal(annGrsSalesAmt);
                    row.AnnForeignGrsSalesAmt   = r.GetNullableDecimal(annForeignGrsSalesAmt);
                    row.NumEmp                  = r.GetNullableInt32(numEmp);
                    // OperationsDesc is the only text column and uses the defaultable string
                    // helper like the other loaders here.
                    row.OperationsDesc          = r.GetDefaultableString(operationsDesc);
                    
                    // A header with no location rows yields an empty table.
                    table.Add(row);
                }
            }

            return table;
        }
    }
}
