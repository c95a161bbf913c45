/*
 * Reads the XSETSalesReceiptAppraisal records for one XSET header into an XSetTable of
 * SalesReceiptAppraisalRow. Load binds the header id, runs the query through the supplied
 * CDatabase and looks up the nine ordinals once. Each record becomes a new row appended in reader
 * order. A header without such records gives back an empty table.
 */
using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class SalesReceiptAppraisalLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<SalesReceiptAppraisalRow> xsetSalesReceiptAppraisal
                = new XSetTable<SalesReceiptAppraisalRow>();
            // There is no ORDER BY, so rows come back in server order. This column list, the
            // ordinal lookups and the assignments must be kept in step.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, ACORDAppraisalFrmInd, Amt, SalesRcptAppraisalDt, PhotoAvailableInd, SalesRcptAppraisalTcd, SalesRcptNo
                FROM XSETSalesReceiptAppraisal
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIDParameter = command.Parameters.Add(
                "@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParameter.Value = xsetHeaderID;

            using (System.Data.IDataReader dataReader = database.ExecuteReader(command))
            {
                // GetOrdinal throws here, before any row is read, if a listed name is absent from
                // the result set.
                int ordinalXSETID = dataReader.GetOrdinal("XSetID");
                int ordinalParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int ordinalLinkInd = dataReader.GetOrdinal("LinkInd");
                int ordinalACORDAppraisalFrmInd = dataReader.GetOrdinal("ACORDAppraisalFrmInd");
                int ordinalAmt = dataReader.GetOrdinal("Amt");
                int ordinalSalesRcptAppraisalDt = dataReader.GetOrdinal("SalesRcptAppraisalDt");
                int ordinalPhotoAvailableInd = dataReader.GetOrdinal("PhotoAvailableInd");
                int ordinalSalesRcptAppraisalTcd = dataReader.GetOrdinal("SalesRcptAppraisalTcd");
                int ordinalSalesRcptNo = dataReader.GetOrdinal("SalesRcptNo");

                while (dataReader.Read())
                {
                    SalesReceiptAppraisalRow xsetSalesReceiptAppraisalRow = new SalesReceiptAppraisalRow();
                    // XSetID is read with GetInt32 and therefore cannot be NULL. ParentXSETID and
                    // LinkInd go through the nullable Int32 helper.
                    xsetSalesReceiptAppraisalRow.XSetID = dataReader.GetInt32(ordinalXSETID);
                    xsetSalesReceiptAppraisalRow.ParentXSETID = dataReader.GetNullableInt32(ordinalParentXSETID);
                    xsetSalesReceiptAppraisalRow.LinkInd = dataReader.GetNullableInt32(ordinalLinkInd);
                    xsetSalesReceiptAppraisalRow.ACORDAppraisalFrmInd = dataReader.GetDefaultableString(ordinalACORDAppraisalFrmInd);
                    // Amt is read as a nullable decimal and the appraisal date as a nullable
                    // DateTime. The indicator, type code and receipt number columns are read as
                    // strings.
                    xsetSalesReceiptAppraisalRow.Amt = dataReader.GetNullableDecimal(ordinalAmt);
                    xsetSalesReceiptAppraisalRow.SalesRcptAppraisalDt = dataReader.GetNullableDateTime(ordinalSalesRcptAppraisalDt);
                    xsetSalesReceiptAppraisalRow.PhotoAvailableInd = dataReader.GetDefaultableString(ordinalPhotoAvailableInd);
                    xsetSalesReceiptAppraisalRow.SalesRcptAppraisalTcd = dataReader.GetDefaultableString(ordinalSalesRcptAppraisalTcd);
                    xsetSalesReceiptAppraisalRow.SalesRcptNo = dataReader.GetDefaultableString(ordinalSalesRcptNo);

                    // A row is added only once all nine fields are assigned, so a failed read
                    // never leaves a partial row in the table.
                    xsetSalesReceiptAppraisal.Add(xsetSalesReceiptAppraisalRow);
                }
            }

            return xsetSalesReceiptAppraisal;
        }
    }
}
