/*
 * Loads every XSETCommlPolicyInfo row for one XSET header into a typed table of CommlPolicyInfoRow
 * objects. Load binds the header ID into a parameterised SELECT of 53 columns and executes it
 * through the passed CDatabase. It resolves all ordinals once, then maps each reader row field by
 * field before adding it to the table it returns. Unlike the two neighbouring loaders, this query
 * reads no RefXSETID column; XSetID and LinkInd are its only ID-like columns.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Overrides Load from XSetTableLoaderBase and declares no fields. No state carries over
    /// between calls, so one instance can load any number of headers in turn.
    /// </summary>
    public class CommlPolicyInfoLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Builds and returns a fresh table on every call. If the header matches no rows, the
        /// result is an empty table, not null.
        /// </summary>
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var rows = new XSetTable<CommlPolicyInfoRow>();

            // The SELECT list is the single source of column names for the GetOrdinal calls below,
            // and each listed name needs a matching lookup and assignment. The WHERE clause
            // filters on the header key only. Without an ORDER BY, row order is whatever the
            // server returns.
            var cmd =
                new SqlCommand(
                    @"SELECT XSetID, LinkInd, PolicyNo, PolicyVersion, GrpId, NAICCd, LOBCd, LOBSubCd, ControllingStateCd, PolicyStatusCd, PolicyStatusDt, ProducerSubCd, StateLicNo, CarrierOfficeCd, ProdCd, InceptionDt, EffDt, ExpDt, AssignmentDt, MinPremInd, NewAcctInd, RiskNewToAgency, OtherInsWithCompanyCd, BilAcctNo, STPremMethodCd, BilMethodCd, PayorCd, LanguageCd, SignatureFrmTcd, SignedByCd, FrmSignedDt, MailingResponsibiltyCd, CustomerServicingCd, AccConvictionYrs, BranchRPCD1, BranchRPCD2, PrintedDocsRequestInd, QuotedPremAmt, NominalTermAmt, FullTermAmt, CurTermAmt, NetChangeAmt, WrittenAmt, RtEffDt, RenewalTerm, RenewalBilMethodCd, RenewalPayorCd, NumLosses, TotalLossAmt, WrapUpInd, CommPremAmt, EstTermAmt, NotForProfitInd
                FROM XSETCommlPolicyInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            // The name added here must match @XSETHeaderID in the query text, or the command has
            // no value for it. SqlDbType.Int matches the int header ID.
            var headerIdParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIdParam.Value = xsetHeaderID;

            // The reader is disposed when this block exits, whether the loop completes or a getter
            // throws partway through a row.
            using (var reader = database.ExecuteReader(cmd))
            {
                // Every ordinal is resolved once here instead of by name inside the loop. The
                // values follow SELECT order: XSetID is 0, PolicyNo 2, InceptionDt 15, ExpDt 17
                // and NotForProfitInd 52. A name that the result does not contain fails at this
                // lookup, before any row is created.
                var OrdinalIndexOfXSetID = reader.GetOrdinal("XSetID");
                var OrdinalIndexOfLinkInd = reader.GetOrdinal("LinkInd");
                var OrdinalIndexOfPolicyNo = reader.GetOrdinal("PolicyNo");
                var OrdinalIndexOfPolicyVersion = reader.GetOrdinal("PolicyVersion");
                var OrdinalIndexOfGrpId = reader.GetOrdinal("GrpId");
                var OrdinalIndexOfNAICCd = reader.GetOrdinal("NAICCd");
                var OrdinalIndexOfLOBCd = reader.GetOrdinal("LOBCd");
                var OrdinalIndexOfLOBSubCd = reader.GetOrdinal("LOBSubCd");
                var OrdinalIndexOfControllingStateCd = reader.GetOrdinal("ControllingStateCd");
                var OrdinalIndexOfPolicyStatusCd = reader.GetOrdinal("PolicyStatusCd");
                var OrdinalIndexOfPolicyStatusDt = reader.GetOrdinal("PolicyStatusDt");
                var OrdinalIndexOfProducerSubCd = reader.GetOrdinal("ProducerSubCd");
                var OrdinalIndexOfStateLicNo = reader.GetOrdinal("StateLicNo");
                var OrdinalIndexOfCarrierOfficeCd = reader.GetOrdinal("CarrierOfficeCd");
                var OrdinalIndexOfProdCd = reader.GetOrdinal("ProdCd");
                var OrdinalIndexOfInceptionDt = reader.GetOrdinal("InceptionDt");
                // EffDt resolves to ordinal 16, between InceptionDt at 15 and ExpDt at 17. This
                // holds only while the SELECT list keeps that order.
                var OrdinalIndexOfEffDt = reader.GetOrdinal("EffDt");
                var OrdinalIndexOfExpDt = reader.GetOrdinal("ExpDt");
                var OrdinalIndexOfAssignmentDt = reader.GetOrdinal("AssignmentDt");
                var OrdinalIndexOfMinPremInd = reader.GetOrdinal("MinPremInd");
                var OrdinalIndexOfNewAcctInd = reader.GetOrdinal("NewAcctInd");
                var OrdinalIndexOfRiskNewToAgency = reader.GetOrdinal("RiskNewToAgency");
                var OrdinalIndexOfOtherInsWithCompanyCd = reader.GetOrdinal("OtherInsWithCompanyCd");
                var OrdinalIndexOfBilAcctNo = reader.GetOrdinal("BilAcctNo");
                var OrdinalIndexOfSTPremMethodCd = reader.GetOrdinal("STPremMethodCd");
                var OrdinalIndexOfBilMethodCd = reader.GetOrdinal("BilMethodCd");
                var OrdinalIndexOfPayorCd = reader.GetOrdinal("PayorCd");
                var OrdinalIndexOfLanguageCd = reader.GetOrdinal("LanguageCd");
                var OrdinalIndexOfSignatureFrmTcd = reader.GetOrdinal("SignatureFrmTcd");
                var OrdinalIndexOfSignedByCd = reader.GetOrdinal("SignedByCd");
                var OrdinalIndexOfFrmSignedDt = reader.GetOrdinal("FrmSignedDt");
                // This string must keep exactly the spelling used in the SELECT list and the
                // table. Changing it on only one side makes this lookup fail.
                var OrdinalIndexOfMailingResponsibiltyCd = reader.GetOrdinal("MailingResponsibiltyCd");
                var OrdinalIndexOfCustomerServicingCd = reader.GetOrdinal("CustomerServicingCd");
                var OrdinalIndexOfAccConvictionYrs = reader.GetOrdinal("AccConvictionYrs");
                // BranchRPCD1 and BranchRPCD2 are two separate columns, at ordinals 34 and 35,
                // each with its own lookup and property.
                var OrdinalIndexOfBranchRPCD1 = reader.GetOrdinal("BranchRPCD1");
                var OrdinalIndexOfBranchRPCD2 = reader.GetOrdinal("BranchRPCD2");
                var OrdinalIndexOfPrintedDocsRequestInd = reader.GetOrdinal("PrintedDocsRequestInd");
                var OrdinalIndexOfQuotedPremAmt = reader.GetOrdinal("QuotedPremAmt");
                var OrdinalIndexOfNominalTermAmt = reader.GetOrdinal("NominalTermAmt");
                var OrdinalIndexOfFullTermAmt = reader.GetOrdinal("FullTermAmt");
                var OrdinalIndexOfCurTermAmt = reader.GetOrdinal("CurTermAmt");
                var OrdinalIndexOfNetChangeAmt = reader.GetOrdinal("NetChangeAmt");
                var OrdinalIndexOfWrittenAmt = reader.GetOrdinal("WrittenAmt");
                var OrdinalIndexOfRtEffDt = reader.GetOrdinal("RtEffDt");
                var OrdinalIndexOfRenewalTerm = reader.GetOrdinal("RenewalTerm");
                var OrdinalIndexOfRenewalBilMethodCd = reader.GetOrdinal("RenewalBilMethodCd");
                var OrdinalIndexOfRenewalPayorCd = reader.GetOrdinal("RenewalPayorCd");
                var OrdinalIndexOfNumLosses = reader.GetOrdinal("NumLosses");
                var OrdinalIndexOfTotalLossAmt = reader.GetOrdinal("TotalLossAmt");
                var OrdinalIndexOfWrapUpInd = reader.GetOrdinal("WrapUpInd");
                var OrdinalIndexOfCommPremAmt = reader.GetOrdinal("CommPremAmt");
                var OrdinalIndexOfEstTermAmt = reader.GetOrdinal("EstTermAmt");
                var OrdinalIndexOfNotForProfitInd = reader.GetOrdinal("NotForProfitInd");
        
                // Each Read advances to the next row. When it returns false the loop ends and the
                // reader is disposed by the using block.
                while (reader.Read())
                {
                    var row = new CommlPolicyInfoRow();
                    // XSetID is the only value read with the plain GetInt32 of the data reader.
                    // Every other column goes through a nullable or defaultable helper.
                    row.XSetID = reader.GetInt32(OrdinalIndexOfXSetID);
                    row.LinkInd = reader.GetNullableInt32(OrdinalIndexOfLinkInd);
                    // PolicyNo, PolicyVersion, GrpId and the code and indicator columns are all
                    // read as strings. The getter on each line alone fixes the property's value
                    // type, whatever the name suggests.
                    row.PolicyNo = reader.GetDefaultableString(OrdinalIndexOfPolicyNo);
                    row.PolicyVersion = reader.GetDefaultableString(OrdinalIndexOfPolicyVersion);
                    row.GrpId = reader.GetDefaultableString(OrdinalIndexOfGrpId);
                    row.NAICCd = reader.GetDefaultableString(OrdinalIndexOfNAICCd);
                    row.LOBCd = reader.GetDefaultableString(OrdinalIndexOfLOBCd);
                    row.LOBSubCd = reader.GetDefaultableString(OrdinalIndexOfLOBSubCd);
                    row.ControllingStateCd = reader.GetDefaultableString(OrdinalIndexOfControllingStateCd);
                    row.PolicyStatusCd = reader.GetDefaultableString(OrdinalIndexOfPolicyStatusCd);
                    // PolicyStatusDt is read as a nullable date, separately from PolicyStatusCd.
                    // The two values are not checked against each other.
                    row.PolicyStatusDt = reader.GetNullableDateTime(OrdinalIndexOfPolicyStatusDt);
                    row.ProducerSubCd = reader.GetDefaultableString(OrdinalIndexOfProducerSubCd);
                    row.StateLicNo = reader.GetDefaultableString(OrdinalIndexOfStateLicNo);
                    row.CarrierOfficeCd = reader.GetDefaultableString(OrdinalIndexOfCarrierOfficeCd);
                    row.ProdCd = reader.GetDefaultableString(OrdinalIndexOfProdCd);
                    // InceptionDt, EffDt, ExpDt and AssignmentDt are copied independently. No
                    // ordering between the dates is checked or derived here.
                    row.InceptionDt = reader.GetNullableDateTime(OrdinalIndexOfInceptionDt);
                    row.EffDt = reader.GetNullableDateTime(OrdinalIndexOfEffDt);
                    row.ExpDt = reader.GetNullableDateTime(OrdinalIndexOfExpDt);
                    row.AssignmentDt = reader.GetNullableDateTime(OrdinalIndexOfAssignmentDt);
                    row.MinPremInd = reader.GetDefaultableString(OrdinalIndexOfMinPremInd);
                    row.NewAcctInd = reader.GetDefaultableString(OrdinalIndexOfNewAcctInd);
                    row.RiskNewToAgency = reader.GetDefaultableString(OrdinalIndexOfRiskNewToAgency);
                    row.OtherInsWithCompanyCd = reader.GetDefaultableString(OrdinalIndexOfOtherInsWithCompanyCd);
                    row.BilAcctNo = reader.GetDefaultableString(OrdinalIndexOfBilAcctNo);
                    row.STPremMethodCd = reader.GetDefaultableString(OrdinalIndexOfSTPremMethodCd);
                    row.BilMethodCd = reader.GetDefaultableString(OrdinalIndexOfBilMethodCd);
                    row.PayorCd = reader.GetDefaultableString(OrdinalIndexOfPayorCd);
                    row.LanguageCd = reader.GetDefaultableString(OrdinalIndexOfLanguageCd);
                    row.SignatureFrmTcd = reader.GetDefaultableString(OrdinalIndexOfSignatureFrmTcd);
                    row.SignedByCd = reader.GetDefaultableString(OrdinalIndexOfSignedByCd);
                    row.FrmSignedDt = reader.GetNullableDateTime(OrdinalIndexOfFrmSignedDt);
                    row.MailingResponsibiltyCd = reader.GetDefaultableString(OrdinalIndexOfMailingResponsibiltyCd);
                    row.CustomerServicingCd = reader.GetDefaultableString(OrdinalIndexOfCustomerServicingCd);
                    // AccConvictionYrs is one of the few integer columns in this table. The others
                    // are LinkInd, RenewalTerm and NumLosses.
                    row.AccConvictionYrs = reader.GetNullableInt32(OrdinalIndexOfAccConvictionYrs);
                    row.BranchRPCD1 = reader.GetDefaultableString(OrdinalIndexOfBranchRPCD1);
                    row.BranchRPCD2 = reader.GetDefaultableString(OrdinalIndexOfBranchRPCD2);
                    row.PrintedDocsRequestInd = reader.GetDefaultableString(OrdinalIndexOfPrintedDocsRequestInd);
                    // The six amounts from QuotedPremAmt to WrittenAmt are each copied as stored.
                    // NetChangeAmt, for example, is not worked out from CurTermAmt or FullTermAmt.
                    row.QuotedPremAmt = reader.GetNullableDecimal(OrdinalIndexOfQuotedPremAmt);
                    row.NominalTermAmt = reader.GetNullableDecimal(OrdinalIndexOfNominalTermAmt);
                    row.FullTermAmt = reader.GetNullableDecimal(OrdinalIndexOfFullTermAmt);
                    row.CurTermAmt = reader.GetNullableDecimal(OrdinalIndexOfCurTermAmt);
                    row.NetChangeAmt = reader.GetNullableDecimal(OrdinalIndexOfNetChangeAmt);
                    row.WrittenAmt = reader.GetNullableDecimal(OrdinalIndexOfWrittenAmt);
                    // RtEffDt is a separate date column at ordinal 43. It is read independently of
                    // EffDt.
                    row.RtEffDt = reader.GetNullableDateTime(OrdinalIndexOfRtEffDt);
                    row.RenewalTerm = reader.GetNullableInt32(OrdinalIndexOfRenewalTerm);
                    row.RenewalBilMethodCd = reader.GetDefaultableString(OrdinalIndexOfRenewalBilMethodCd);
                    row.RenewalPayorCd = reader.GetDefaultableString(OrdinalIndexOfRenewalPayorCd);
                    // NumLosses and TotalLossAmt are read independently, so a count and a total
                    // that disagree pass through unchanged.
                    row.NumLosses = reader.GetNullableInt32(OrdinalIndexOfNumLosses);
                    row.TotalLossAmt = reader.GetNullableDecimal(OrdinalIndexOfTotalLossAmt);
                    row.WrapUpInd = reader.GetDefaultableString(OrdinalIndexOfWrapUpInd);
                    row.CommPremAmt = reader.GetNullableDecimal(OrdinalIndexOfCommPremAmt);
                    row.EstTermAmt = reader.GetNullableDecimal(OrdinalIndexOfEstTermAmt);
                    // NotForProfitInd is the last column, ordinal 52. A new column added to the
                    // SELECT list also needs a lookup above and an assignment in this block.
                    row.NotForProfitInd = reader.GetDefaultableString(OrdinalIndexOfNotForProfitInd);
                    // Rows are appended in the order the reader yields them.
                    rows.Add(row);
                }
            }

            // The typed table is returned through its XSetTableBase base type.
            return rows;
        }
    }
}
