/*
 * Reads every XSETPolicyInfo record for one header id and turns each into a PolicyInfoRow held in
 * a typed table. Load builds an empty table and binds the header id into a parameterized SELECT.
 * It runs the query through the supplied CDatabase, resolves each column name to an index once,
 * then copies each record's 53 columns into a new row. The reader is the only state the steps
 * share, and the using block disposes it whether the loop finishes or throws. Callers get the
 * filled table through the XSetTableBase return type.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Overrides the base loader's Load with the XSETPolicyInfo query and column mapping. It keeps
    /// no fields, so each call depends only on its two arguments.
    /// </summary>
    public class PolicyInfoLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// Neither argument is validated here: a null database fails at the ExecuteReader call, and
        /// xsetHeaderID is used only as the filter value. For example, if header 42 owns three
        /// XSETPolicyInfo records, the result holds three PolicyInfoRow objects. A header with no
        /// records gives an empty table, not null.
        /// </summary>
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            // The table is created before the query runs, so it is what gets returned even when
            // the reader yields no rows.
            XSetTable<PolicyInfoRow> table = new XSetTable<PolicyInfoRow>();
            // The column list here, the GetOrdinal names below and the row assignments must change
            // together; adding a column means touching all three. There is no ORDER BY, so rows
            // enter the table in whatever order the server returns them.
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT XSetID, LinkInd, PolicyNo, PolicyVersion, GrpId, NAICCd, LOBCd, LOBSubCd, ControllingStateCd, PolicyStatusCd, PolicyStatusDt, ProducerSubCd, StateLicNo, CarrierOfficeCd, ProdCd, InceptionDt, EffDt, ExpDt, AssignmentDt, MinPremInd, NewAcctInd, RiskNewToAgency, OtherInsWithCompanyCd, BilAcctNo, STPremMethodCd, BilMethodCd, PayorCd, LanguageCd, SignatureFrmTcd, SignedByCd, FrmSignedDt, MailingResponsibiltyCd, CustomerServicingCd, AccConvictionYrs, BranchRPCD1, BranchRPCD2, PrintedDocsRequestInd, QuotedPremAmt, NominalTermAmt, CurTermAmt, NetChangeAmt, WrittenAmt, RtEffDt, RenewalTerm, RenewalBilMethodCd, RenewalPayorCd, NumLosses, TotalLossAmt, AccConvictionInd, CommPremAmt, EstTermAmt, AgentLastInspectDt, NumLossYears\r\n                FROM XSETPolicyInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            // The header id goes in as a typed SQL int parameter rather than being spliced into
            // the command text. The name @XSETHeaderID must match the placeholder in the WHERE
            // clause.
            System.Data.SqlClient.SqlParameter parameter = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter.Value = xsetHeaderID;
            // ExecuteReader belongs to the supplied CDatabase. The using block disposes the reader
            // after the loop, or when a row-mapping call throws.
            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                // Each name is resolved to its index once, before the loop, so per-row reads go by
                // index rather than by name lookup. GetOrdinal throws when a name is absent from
                // the result set, so a renamed column fails here before any row is read.
                int ordinalXSetID = reader.GetOrdinal("XSetID");
                int ordinalLinkInd = reader.GetOrdinal("LinkInd");
                int ordinalPolicyNo = reader.GetOrdinal("PolicyNo");
                int ordinalPolicyVersion = reader.GetOrdinal("PolicyVersion");
                int ordinalGrpId = reader.GetOrdinal("GrpId");
                int ordinalNAICCd = reader.GetOrdinal("NAICCd");
                int ordinalLOBCd = reader.GetOrdinal("LOBCd");
                int ordinalLOBSubCd = reader.GetOrdinal("LOBSubCd");
                int ordinalControllingStateCd = reader.GetOrdinal("ControllingStateCd");
                int ordinalPolicyStatusCd = reader.GetOrdinal("PolicyStatusCd");
                int ordinalPolicyStatusDt = reader.GetOrdinal("PolicyStatusDt");
                int ordinalProducerSubCd = reader.GetOrdinal("ProducerSubCd");
                int ordinalStateLicNo = reader.GetOrdinal("StateLicNo");
                int ordinalCarrierOfficeCd = reader.GetOrdinal("CarrierOfficeCd");
                int ordinalProdCd = reader.GetOrdinal("ProdCd");
                int ordinalInceptionDt = reader.GetOrdinal("InceptionDt");
                int ordinalEffDt = reader.GetOrdinal("EffDt");
                int ordinalExpDt = reader.GetOrdinal("ExpDt");
                int ordinalAssignmentDt = reader.GetOrdinal("AssignmentDt");
                int ordinalMinPremInd = reader.GetOrdinal("MinPremInd");
                int ordinalNewAcctInd = reader.GetOrdinal("NewAcctInd");
                int ordinalRiskNewToAgency = reader.GetOrdinal("RiskNewToAgency");
                int ordinalOtherInsWithCompanyCd = reader.GetOrdinal("OtherInsWithCompanyCd");
                int ordinalBilAcctNo = reader.GetOrdinal("BilAcctNo");
                int ordinalSTPremMethodCd = reader.GetOrdinal("STPremMethodCd");
                int ordinalBilMethodCd = reader.GetOrdinal("BilMethodCd");
                int ordinalPayorCd = reader.GetOrdinal("PayorCd");
                int ordinalLanguageCd = reader.GetOrdinal("LanguageCd");
                int ordinalSignatureFrmTcd = reader.GetOrdinal("SignatureFrmTcd");
                int ordinalSignedByCd = reader.GetOrdinal("SignedByCd");
                int ordinalFrmSignedDt = reader.GetOrdinal("FrmSignedDt");
                int ordinalMailingResponsibiltyCd = reader.GetOrdinal("MailingResponsibiltyCd");
                int ordinalCustomerServicingCd = reader.GetOrdinal("CustomerServicingCd");
                int ordinalAccConvictionYrs = reader.GetOrdinal("AccConvictionYrs");
                int ordinalBranchRPCD1 = reader.GetOrdinal("BranchRPCD1");
                int ordinalBranchRPCD2 = reader.GetOrdinal("BranchRPCD2");
                int ordinalPrintedDocsRequestInd = reader.GetOrdinal("PrintedDocsRequestInd");
                int ordinalQuotedPremAmt = reader.GetOrdinal("QuotedPremAmt");
                int ordinalNominalTermAmt = reader.GetOrdinal("NominalTermAmt");
                int ordinalCurTermAmt = reader.GetOrdinal("CurTermAmt");
                int ordinalNetChangeAmt = reader.GetOrdinal("NetChangeAmt");
                int ordinalWrittenAmt = reader.GetOrdinal("WrittenAmt");
                int ordinalRtEffDt = reader.GetOrdinal("RtEffDt");
                int ordinalRenewalTerm = reader.GetOrdinal("RenewalTerm");
                int ordinalRenewalBilMethodCd = reader.GetOrdinal("RenewalBilMethodCd");
                int ordinalRenewalPayorCd = reader.GetOrdinal("RenewalPayorCd");
                int ordinalNumLosses = reader.GetOrdinal("NumLosses");
                int ordinalTotalLossAmt = reader.GetOrdinal("TotalLossAmt");
                int ordinalAccConvictionInd = reader.GetOrdinal("AccConvictionInd");
                int ordinalCommPremAmt = reader.GetOrdinal("CommPremAmt");
                int ordinalEstTermAmt = reader.GetOrdinal("EstTermAmt");
                int ordinalAgentLastInspectDt = reader.GetOrdinal("AgentLastInspectDt");
                int ordinalNumLossYears = reader.GetOrdinal("NumLossYears");
                // Each Read moves to the next matching record. When Read returns false the loop
                // ends, leaving one table row per record read.
                while (reader.Read())
                {
                    // A new row object is made for each record, so rows already added are never
                    // overwritten by later records.
                    PolicyInfoRow row = new PolicyInfoRow();
                    // XSetID is the only column read with the reader's own GetInt32 and no null
                    // handling, so every XSETPolicyInfo record must have a value there.
                    row.XSetID = reader.GetInt32(ordinalXSetID);
                    // The other columns use DataReaderExtender helpers picked by column kind:
                    // Int32, Decimal and DateTime columns use the Nullable variants, and text
                    // columns use GetDefaultableString. The helper chosen for each column must
                    // match that column's SQL type.
                    row.LinkInd = DataReaderExtender.GetNullableInt32(reader, ordinalLinkInd);
                    row.PolicyNo = DataReaderExtender.GetDefaultableString(reader, ordinalPolicyNo);
                    row.PolicyVersion = DataReaderExtender.GetDefaultableString(reader, ordinalPolicyVersion);
                    row.GrpId = DataReaderExtender.GetDefaultableString(reader, ordinalGrpId);
                    row.NAICCd = DataReaderExtender.GetDefaultableString(reader, ordinalNAICCd);
                    row.LOBCd = DataReaderExtender.GetDefaultableString(reader, ordinalLOBCd);
                    row.LOBSubCd = DataReaderExtender.GetDefaultableString(reader, ordinalLOBSubCd);
                    row.ControllingStateCd = DataReaderExtender.GetDefaultableString(reader, ordinalControllingStateCd);
                    row.PolicyStatusCd = DataReaderExtender.GetDefaultableString(reader, ordinalPolicyStatusCd);
                    // Dates such as PolicyStatusDt, InceptionDt, EffDt, ExpDt and FrmSignedDt are
                    // copied one by one. This method does not compare them, for example whether
                    // EffDt comes before ExpDt.
                    row.PolicyStatusDt = DataReaderExtender.GetNullableDateTime(reader, ordinalPolicyStatusDt);
                    row.ProducerSubCd = DataReaderExtender.GetDefaultableString(reader, ordinalProducerSubCd);
                    row.StateLicNo = DataReaderExtender.GetDefaultableString(reader, ordinalStateLicNo);
                    row.CarrierOfficeCd = DataReaderExtender.GetDefaultableString(reader, ordinalCarrierOfficeCd);
                    row.ProdCd = DataReaderExtender.GetDefaultableString(reader, ordinalProdCd);
                    row.InceptionDt = DataReaderExtender.GetNullableDateTime(reader, ordinalInceptionDt);
                    row.EffDt = DataReaderExtender.GetNullableDateTime(reader, ordinalEffDt);
                    row.ExpDt = DataReaderExtender.GetNullableDateTime(reader, ordinalExpDt);
                    row.AssignmentDt = DataReaderExtender.GetNullableDateTime(reader, ordinalAssignmentDt);
                    row.MinPremInd = DataReaderExtender.GetDefaultableString(reader, ordinalMinPremInd);
                    row.NewAcctInd = DataReaderExtender.GetDefaultableString(reader, ordinalNewAcctInd);
                    row.RiskNewToAgency = DataReaderExtender.GetDefaultableString(reader, ordinalRiskNewToAgency);
                    row.OtherInsWithCompanyCd = DataReaderExtender.GetDefaultableString(reader, ordinalOtherInsWithCompanyCd);
                    row.BilAcctNo = DataReaderExtender.GetDefaultableString(reader, ordinalBilAcctNo);
                    row.STPremMethodCd = DataReaderExtender.GetDefaultableString(reader, ordinalSTPremMethodCd);
                    row.BilMethodCd = DataReaderExtender.GetDefaultableString(reader, ordinalBilMethodCd);
                    row.PayorCd = DataReaderExtender.GetDefaultableString(reader, ordinalPayorCd);
                    row.LanguageCd = DataReaderExtender.GetDefaultableString(reader, ordinalLanguageCd);
                    row.SignatureFrmTcd = DataReaderExtender.GetDefaultableString(reader, ordinalSignatureFrmTcd);
                    row.SignedByCd = DataReaderExtender.GetDefaultableString(reader, ordinalSignedByCd);
                    row.FrmSignedDt = DataReaderExtender.GetNullableDateTime(reader, ordinalFrmSignedDt);
                    row.MailingResponsibiltyCd = DataReaderExtender.GetDefaultableString(reader, ordinalMailingResponsibiltyCd);
                    row.CustomerServicingCd = DataReaderExtender.GetDefaultableString(reader, ordinalCustomerServicingCd);
                    // AccConvictionYrs, and later RenewalTerm, NumLosses and NumLossYears, are
                    // read as Int32 values with no range or sign check here.
                    row.AccConvictionYrs = DataReaderExtender.GetNullableInt32(reader, ordinalAccConvictionYrs);
                    row.BranchRPCD1 = DataReaderExtender.GetDefaultableString(reader, ordinalBranchRPCD1);
                    row.BranchRPCD2 = DataReaderExtender.GetDefaultableString(reader, ordinalBranchRPCD2);
                    row.PrintedDocsRequestInd = DataReaderExtender.GetDefaultableString(reader, ordinalPrintedDocsRequestInd);
                    // The amount columns, from QuotedPremAmt through WrittenAmt and later
                    // TotalLossAmt, CommPremAmt and EstTermAmt, are copied as stored. This method
                    // computes no value from them.
                    row.QuotedPremAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalQuotedPremAmt);
                    row.NominalTermAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalNominalTermAmt);
                    row.CurTermAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalCurTermAmt);
                    row.NetChangeAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalNetChangeAmt);
                    row.WrittenAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalWrittenAmt);
                    row.RtEffDt = DataReaderExtender.GetNullableDateTime(reader, ordinalRtEffDt);
                    row.RenewalTerm = DataReaderExtender.GetNullableInt32(reader, ordinalRenewalTerm);
                    row.RenewalBilMethodCd = DataReaderExtender.GetDefaultableString(reader, ordinalRenewalBilMethodCd);
                    row.RenewalPayorCd = DataReaderExtender.GetDefaultableString(reader, ordinalRenewalPayorCd);
                    row.NumLosses = DataReaderExtender.GetNullableInt32(reader, ordinalNumLosses);
                    row.TotalLossAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalTotalLossAmt);
                    // AccConvictionInd is read as text while AccConvictionYrs is an Int32. The two
                    // are copied separately, with no consistency check between them.
                    row.AccConvictionInd = DataReaderExtender.GetDefaultableString(reader, ordinalAccConvictionInd);
                    row.CommPremAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalCommPremAmt);
                    row.EstTermAmt = DataReaderExtender.GetNullableDecimal(reader, ordinalEstTermAmt);
                    row.AgentLastInspectDt = DataReaderExtender.GetNullableDateTime(reader, ordinalAgentLastInspectDt);
                    row.NumLossYears = DataReaderExtender.GetNullableInt32(reader, ordinalNumLossYears);
                    // A row is added only after all its columns are set. If any read throws, Load
                    // exits before that row joins the table, and the local table is never
                    // returned.
                    table.Add(row);
                }
            }
            // The return type is XSetTableBase, so callers that need PolicyInfoRow items must
            // treat the result as XSetTable<PolicyInfoRow>.
            return table;
        }
    }
}
