/*
 * Reads every XSETCommlParentOrSubsidiary row that belongs to one XSET header and turns each into
 * a CommlParentOrSubsidiaryRow inside a typed table. Load binds the header ID into a parameterised
 * SELECT and runs it through the supplied CDatabase. It then resolves each of the 19 column
 * ordinals once and walks the reader, copying the columns into row properties before returning the
 * filled table.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlParentOrSubsidiaryLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Returns the typed XSetTable through its XSetTableBase base type. When the header has no
        /// rows the loop never runs, and an empty table comes back rather than null.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var rows = new XSetTable<CommlParentOrSubsidiaryRow>();

            // Each name in this list must match a string passed to GetOrdinal below. The WHERE
            // clause limits rows to one header. There is no ORDER BY, so rows arrive in whatever
            // order the server returns them.
            var cmd =
                new SqlCommand(
                    @"SELECT XSetID, RefXSETID, LinkInd, NAICSCd, NatureBusinessCd, SICCd, NumYrsInBusiness, RevenuePct, JurisdictionInc, SubsidiarysAddOwnership, OwnedPct, SubsidiaryACDt, BusinessStartDt, BusinessEndDt, NumEmp, OperationDesc, PayrollAmt, AnnGrsRcptAmt, IntlGrsSalesAmt
                FROM XSETCommlParentOrSubsidiary
                WHERE XSETHeaderID = @XSETHeaderID");

            // The parameter name must match @XSETHeaderID in the query text. It is typed Int to
            // carry the int header key.
            var headerIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIdParam.Value = xsetHeaderID;

            // The using block disposes the reader when the loop finishes or an exception escapes.
            using (var reader = database.ExecuteReader(cmd))
            {
                // Ordinals are looked up once, before the loop, and reused for every row. They
                // follow SELECT order, so XSetID resolves to 0 and IntlGrsSalesAmt to 18. A name
                // absent from the result fails at its lookup, before any row is built.
                var OrdinalIndexOfXSetID = reader.GetOrdinal("XSetID");
                var OrdinalIndexOfRefXSETID = reader.GetOrdinal("RefXSETID");
                var OrdinalIndexOfLinkInd = reader.GetOrdinal("LinkInd");
                var OrdinalIndexOfNAICSCd = reader.GetOrdinal("NAICSCd");
                var OrdinalIndexOfNatureBusinessCd = reader.GetOrdinal("NatureBusinessCd");
                var OrdinalIndexOfSICCd = reader.GetOrdinal("SICCd");
                var OrdinalIndexOfNumYrsInBusiness = reader.GetOrdinal("NumYrsInBusiness");
                var OrdinalIndexOfRevenuePct = reader.GetOrdinal("RevenuePct");
                var OrdinalIndexOfJurisdictionInc = reader.GetOrdinal("JurisdictionInc");
                var OrdinalIndexOfSubsidiarysAddOwnership = reader.GetOrdinal("SubsidiarysAddOwnership");
                var OrdinalIndexOfOwnedPct = reader.GetOrdinal("OwnedPct");
                var OrdinalIndexOfSubsidiaryACDt = reader.GetOrdinal("SubsidiaryACDt");
                var OrdinalIndexOfBusinessStartDt = reader.GetOrdinal("BusinessStartDt");
                var OrdinalIndexOfBusinessEndDt = reader.GetOrdinal("BusinessEndDt");
                var OrdinalIndexOfNumEmp = reader.GetOrdinal("NumEmp");
                var OrdinalIndexOfOperationDesc = reader.GetOrdinal("OperationDesc");
                var OrdinalIndexOfPayrollAmt = reader.GetOrdinal("PayrollAmt");
                var OrdinalIndexOfAnnGrsRcptAmt = reader.GetOrdinal("AnnGrsRcptAmt");
                var OrdinalIndexOfIntlGrsSalesAmt = reader.GetOrdinal("IntlGrsSalesAmt");
        
                while (reader.Read())
                {
                    var row = new CommlParentOrSubsidiaryRow();
                    // XSetID is the only column read with the plain GetInt32 of the data reader.
                    // Unlike the other columns it has no nullable handling.
                    row.XSetID = reader.GetInt32(OrdinalIndexOfXSetID);
                    row.RefXSETID = reader.GetNullableInt32(OrdinalIndexOfRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(OrdinalIndexOfLinkInd);
                    // The getter on each line must fit that column's SQL type. A change to a
                    // column's type in the table needs the matching Get call here changed with it.
                    row.NAICSCd = reader.GetDefaultableString(OrdinalIndexOfNAICSCd);
                    row.NatureBusinessCd = reader.GetDefaultableString(OrdinalIndexOfNatureBusinessCd);
                    row.SICCd = reader.GetDefaultableString(OrdinalIndexOfSICCd);
                    row.NumYrsInBusiness = reader.GetNullableInt32(OrdinalIndexOfNumYrsInBusiness);
                    // RevenuePct, OwnedPct and the three amount columns are all read as nullable
                    // decimals. None is computed from another.
                    row.RevenuePct = reader.GetNullableDecimal(OrdinalIndexOfRevenuePct);
                    row.JurisdictionInc = reader.GetDefaultableString(OrdinalIndexOfJurisdictionInc);
                    row.SubsidiarysAddOwnership = reader.GetDefaultableString(OrdinalIndexOfSubsidiarysAddOwnership);
                    row.OwnedPct = reader.GetNullableDecimal(OrdinalIndexOfOwnedPct);
                    row.SubsidiaryACDt = reader.GetNullableDateTime(OrdinalIndexOfSubsidiaryACDt);
                    row.BusinessStartDt = reader.GetNullableDateTime(OrdinalIndexOfBusinessStartDt);
                    row.BusinessEndDt = reader.GetNullableDateTime(OrdinalIndexOfBusinessEndDt);
                    row.NumEmp = reader.GetNullableInt32(OrdinalIndexOfNumEmp);
                    row.OperationDesc = reader.GetDefaultableString(OrdinalIndexOfOperationDesc);
                    row.PayrollAmt = reader.GetNullableDecimal(OrdinalIndexOfPayrollAmt);
                    row.AnnGrsRcptAmt = reader.GetNullableDecimal(OrdinalIndexOfAnnGrsRcptAmt);
                    row.IntlGrsSalesAmt = reader.GetNullableDecimal(OrdinalIndexOfIntlGrsSalesAmt);
                    // Rows are appended in reader order, so the table keeps the order the server
                    // returned.
                    rows.Add(row);
                }
            }

            return rows;
        }
    }
}
