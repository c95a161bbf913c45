/*
 * Reads every XSETWorkCompRateClass row that belongs to one XSet header and returns them as an
 * XSetTable of WorkCompRateClassRow. Load builds a parameterized query and runs it through the
 * CDatabase it is given. It looks up each column's ordinal once, then turns each row the reader
 * yields into a WorkCompRateClassRow and appends it to the table in reader order.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class WorkCompRateClassLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// The result is typed as XSetTableBase so this override fits the base loader's signature;
        /// when no row carries xsetHeaderID the loop never runs and an empty table comes back
        /// rather than null.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var workCompRateClasses = new XSetTable<WorkCompRateClassRow>();

            // The SELECT list and the GetOrdinal names below must stay in step, because a column
            // that is missing from the query makes its lookup fail before any row is read.
            var cmd = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, ActualRemunerationAmt, CurTermAmt, Exposure, IfAnyRtgBasisInd, NumEmp, NumEmpFullTime, NumEmpPartTime, PremBasisCd, Rate, RtgClsCd, RtgClsDesc, RtgClsDescCd, InsNameNo, FixedId, EstRemunerationAmt
                FROM XSETWorkCompRateClass
                WHERE XSETHeaderID = @XSETHeaderID");

            // The header ID is passed as a typed Int parameter instead of being spliced into the
            // SQL text.
            SqlParameter xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParam.Value = xsetHeaderID;

            // The using block disposes the reader when the loop finishes, and also when mapping a
            // row throws; the exception then propagates and the partly filled table is dropped.
            using (var reader = database.ExecuteReader(cmd))
            {
                // Ordinals are resolved once, before the loop, so each row is read by position
                // instead of by name.
                var xsetIDIndex = reader.GetOrdinal("XSetID");
                var refXsetIDIndex = reader.GetOrdinal("RefXSETID");
                var linkIndIndex = reader.GetOrdinal("LinkInd");
                var actualRemunerationAmtIndex = reader.GetOrdinal("ActualRemunerationAmt");
                var curTermAmtIndex = reader.GetOrdinal("CurTermAmt");
                var exposureIndex = reader.GetOrdinal("Exposure");
                var ifAnyRtgBasisIndIndex = reader.GetOrdinal("IfAnyRtgBasisInd");
                var numEmpIndex = reader.GetOrdinal("NumEmp");
                var numEmpFullTimeIndex = reader.GetOrdinal("NumEmpFullTime");
                var numEmpPartTimeIndex = reader.GetOrdinal("NumEmpPartTime");
                var premBasisCdIndex = reader.GetOrdinal("PremBasisCd");
                var rateIndex = reader.GetOrdinal("Rate");
                var rtgClsCdIndex = reader.GetOrdinal("RtgClsCd");
                var rtgClsDescIndex = reader.GetOrdinal("RtgClsDesc");
                var rtgClsDescCdIndex = reader.GetOrdinal("RtgClsDescCd");
                var insNameNoIndex = reader.GetOrdinal("InsNameNo");
                var fixedIdIndex = reader.GetOrdinal("FixedId");
                var estRemunerationAmtIndex = reader.GetOrdinal("EstRemunerationAmt");

                while (reader.Read())
                {
                    // XSetID is the only column read with plain GetInt32, so it is the one value
                    // treated as required; the other numeric columns go through nullable getters
                    // into decimals or ints.
                    var workCompRateClass = new WorkCompRateClassRow
                    {
                        XSetID = reader.GetInt32(xsetIDIndex),
                        RefXSETID = reader.GetNullableInt32(refXsetIDIndex),
                        LinkInd = reader.GetNullableInt32(linkIndIndex),
                        ActualRemunerationAmt = reader.GetNullableDecimal(actualRemunerationAmtIndex),
                        CurTermAmt = reader.GetNullableDecimal(curTermAmtIndex),
                        Exposure = reader.GetNullableInt32(exposureIndex),
                        IfAnyRtgBasisInd = reader.GetDefaultableString(ifAnyRtgBasisIndIndex),
                        NumEmp = reader.GetNullableInt32(numEmpIndex),
                        NumEmpFullTime = reader.GetNullableInt32(numEmpFullTimeIndex),
                        NumEmpPartTime = reader.GetNullableInt32(numEmpPartTimeIndex),
                        PremBasisCd = reader.GetDefaultableString(premBasisCdIndex),
                        Rate = reader.GetNullableDecimal(rateIndex),
                        RtgClsCd = reader.GetDefaultableString(rtgClsCdIndex),
                        RtgClsDesc = reader.GetDefaultableString(rtgClsDescIndex),
                        RtgClsDescCd = reader.GetDefaultableString(rtgClsDescCdIndex),
                        InsNameNo = reader.GetDefaultableString(insNameNoIndex),
                        FixedId = reader.GetDefaultableString(fixedIdIndex),
                        EstRemunerationAmt = reader.GetNullableDecimal(estRemunerationAmtIndex)
                    };

                    workCompRateClasses.Add(workCompRateClass);
                }
            }

            return workCompRateClasses;
        }
    }
}
