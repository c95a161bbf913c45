namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Loads every XSETPolicyInfo row stored under one set header into a typed table. The table
    /// comes back empty, not null, when the header has no rows.
    /// </summary>
    public class PolicyInfoLoader : XSetTableLoaderBase
    {
        /// <summary>
        /// The header ID goes in as a typed Int parameter, never spliced into the SQL text, so the
        /// same command shape runs for every header.
        /// </summary>
        public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
        {
            XSetTable<PolicyInfoRow> table1 = new XSetTable<PolicyInfoRow>();
            // The column list must stay in step with the GetOrdinal calls below. A name dropped
            // here but still looked up makes GetOrdinal throw before any row is read.
            System.Data.SqlClient.SqlCommand command1 = new System.Data.SqlClient.SqlCommand("SELECT XSetID, LinkInd, PolicyNo, PolicyVersion, GrpId, NAICCd, LOBCd, LOBSubCd, ControllingStateCd, PolicyStatusCd, PolicyStatusDt, ProducerSubCd, StateLicNo, CarrierOfficeCd, ProdCd, InceptionDt, EffDt, ExpDt, AssignmentDt, MinPremInd, NewAcctInd, RiskNewToAgency, OtherInsWithCompanyCd, BilAcctNo, STPremMethodCd, BilMethodCd, PayorCd, LanguageCd, SignatureFrmTcd, SignedByCd, FrmSignedDt, MailingResponsibiltyCd, CustomerServicingCd, AccConvictionYrs, BranchRPCD1, BranchRPCD2, PrintedDocsRequestInd, QuotedPremAmt, NominalTermAmt, CurTermAmt, NetChangeAmt, WrittenAmt, RtEffDt, RenewalTerm, RenewalBilMethodCd, RenewalPayorCd, NumLosses, TotalLossAmt, AccConvictionInd, CommPremAmt, EstTermAmt, AgentLastInspectDt, NumLossYears\r\n                FROM XSETPolicyInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID");
            System.Data.SqlClient.SqlParameter parameter1 = command1.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            parameter1.Value = xsetHeaderID;
            // The using block disposes the reader even when a conversion throws partway through,
            // so a bad row never leaves the reader open. Rows already added are lost with the
            // exception.
            using (System.Data.IDataReader reader1 = database.ExecuteReader(command1))
            {
                // Ordinals are resolved once, before the loop, so each row reads columns by index
                // rather than by name.
                int num1 = reader1.GetOrdinal("XSetID");
                int num2 = reader1.GetOrdinal("LinkInd");
                int num3 = reader1.GetOrdinal("PolicyNo");
                int num4 = reader1.GetOrdinal("PolicyVersion");
                int num5 = reader1.GetOrdinal("GrpId");
                int num6 = reader1.GetOrdinal("NAICCd");
                int num7 = reader1.GetOrdinal("LOBCd");
                int num8 = reader1.GetOrdinal("LOBSubCd");
                int num9 = reader1.GetOrdinal("ControllingStateCd");
                int num10 = reader1.GetOrdinal("PolicyStatusCd");
                int num11 = reader1.GetOrdinal("PolicyStatusDt");
                int num12 = reader1.GetOrdinal("ProducerSubCd");
                int num13 = reader1.GetOrdinal("StateLicNo");
                int num14 = reader1.GetOrdinal("CarrierOfficeCd");
                int num15 = reader1.GetOrdinal("ProdCd");
                int num16 = reader1.GetOrdinal("InceptionDt");
                int num17 = reader1.GetOrdinal("EffDt");
                int num18 = reader1.GetOrdinal("ExpDt");
                int num19 = reader1.GetOrdinal("AssignmentDt");
                int num20 = reader1.GetOrdinal("MinPremInd");
                int num21 = reader1.GetOrdinal("NewAcctInd");
                int num22 = reader1.GetOrdinal("RiskNewToAgency");
                int num23 = reader1.GetOrdinal("OtherInsWithCompanyCd");
                int num24 = reader1.GetOrdinal("BilAcctNo");
                int num25 = reader1.GetOrdinal("STPremMethodCd");
                int num26 = reader1.GetOrdinal("BilMethodCd");
                int num27 = reader1.GetOrdinal("PayorCd");
                int num28 = reader1.GetOrdinal("LanguageCd");
                int num29 = reader1.GetOrdinal("SignatureFrmTcd");
                int num30 = reader1.GetOrdinal("SignedByCd");
                int num31 = reader1.GetOrdinal("FrmSignedDt");
                int num32 = reader1.GetOrdinal("MailingResponsibiltyCd");
                int num33 = reader1.GetOrdinal("CustomerServicingCd");
                int num34 = reader1.GetOrdinal("AccConvictionYrs");
                int num35 = reader1.GetOrdinal("BranchRPCD1");
                int num36 = reader1.GetOrdinal("BranchRPCD2");
                int num37 = reader1.GetOrdinal("PrintedDocsRequestInd");
                int num38 = reader1.GetOrdinal("QuotedPremAmt");
                int num39 = reader1.GetOrdinal("NominalTermAmt");
                int num40 = reader1.GetOrdinal("CurTermAmt");
                int num41 = reader1.GetOrdinal("NetChangeAmt");
                int num42 = reader1.GetOrdinal("WrittenAmt");
                int num43 = reader1.GetOrdinal("RtEffDt");
                int num44 = reader1.GetOrdinal("RenewalTerm");
                int num45 = reader1.GetOrdinal("RenewalBilMethodCd");
                int num46 = reader1.GetOrdinal("RenewalPayorCd");
                int num47 = reader1.GetOrdinal("NumLosses");
                int num48 = reader1.GetOrdinal("TotalLossAmt");
                int num49 = reader1.GetOrdinal("AccConvictionInd");
                int num50 = reader1.GetOrdinal("CommPremAmt");
                int num51 = reader1.GetOrdinal("EstTermAmt");
                int num52 = reader1.GetOrdinal("AgentLastInspectDt");
                int num53 = reader1.GetOrdinal("NumLossYears");
                // No ORDER BY is given, so rows reach the table in whatever order the server
                // returns them. Callers must not rely on that order.
                while (reader1.Read())
                {
                    PolicyInfoRow row1 = new PolicyInfoRow();
                    // XSetID is read with a plain GetInt32, so a NULL in this column throws. Every
                    // other column goes through a null-tolerant helper.
                    row1.XSetID = reader1.GetInt32(num1);
                    // LinkInd is read as a nullable Int32, unlike the string indicators further
                    // down such as MinPremInd, so the column's type here differs from those.
                    row1.LinkInd = DataReaderExtender.GetNullableInt32(reader1, num2);
                    row1.PolicyNo = DataReaderExtender.GetDefaultableString(reader1, num3);
                    row1.PolicyVersion = DataReaderExtender.GetDefaultableString(reader1, num4);
                    row1.GrpId = DataReaderExtender.GetDefaultableString(reader1, num5);
                    row1.NAICCd = DataReaderExtender.GetDefaultableString(reader1, num6);
                    row1.LOBCd = DataReaderExtender.GetDefaultableString(reader1, num7);
                    row1.LOBSubCd = DataReaderExtender.GetDefaultableString(reader1, num8);
                    row1.ControllingStateCd = DataReaderExtender.GetDefaultableString(reader1, num9);
                    row1.PolicyStatusCd = DataReaderExtender.GetDefaultableString(reader1, num10);
                    // Date columns become nullable DateTime values, so a missing date stays
                    // distinguishable from any real date.
                    row1.PolicyStatusDt = DataReaderExtender.GetNullableDateTime(reader1, num11);
                    row1.ProducerSubCd = DataReaderExtender.GetDefaultableString(reader1, num12);
                    row1.StateLicNo = DataReaderExtender.GetDefaultableString(reader1, num13);
                    row1.CarrierOfficeCd = DataReaderExtender.GetDefaultableString(reader1, num14);
                    row1.ProdCd = DataReaderExtender.GetDefaultableString(reader1, num15);
                    row1.InceptionDt = DataReaderExtender.GetNullableDateTime(reader1, num16);
                    row1.EffDt = DataReaderExtender.GetNullableDateTime(reader1, num17);
                    row1.ExpDt = DataReaderExtender.GetNullableDateTime(reader1, num18);
                    row1.AssignmentDt = DataReaderExtender.GetNullableDateTime(reader1, num19);
                    row1.MinPremInd = DataReaderExtender.GetDefaultableString(reader1, num20);
                    row1.NewAcctInd = DataReaderExtender.GetDefaultableString(reader1, num21);
                    row1.RiskNewToAgency = DataReaderExtender.GetDefaultableString(reader1, num22);
                    row1.OtherInsWithCompanyCd = DataReaderExtender.GetDefaultableString(reader1, num23);
                    row1.BilAcctNo = DataReaderExtender.GetDefaultableString(reader1, num24);
                    row1.STPremMethodCd = DataReaderExtender.GetDefaultableString(reader1, num25);
                    row1.BilMethodCd = DataReaderExtender.GetDefaultableString(reader1, num26);
                    row1.PayorCd = DataReaderExtender.GetDefaultableString(reader1, num27);
                    row1.LanguageCd = DataReaderExtender.GetDefaultableString(reader1, num28);
                    row1.SignatureFrmTcd = DataReaderExtender.GetDefaultableString(reader1, num29);
                    row1.SignedByCd = DataReaderExtender.GetDefaultableString(reader1, num30);
                    row1.FrmSignedDt = DataReaderExtender.GetNullableDateTime(reader1, num31);
                    row1.MailingResponsibiltyCd = DataReaderExtender.GetDefaultableString(reader1, num32);
                    row1.CustomerServicingCd = DataReaderExtender.GetDefaultableString(reader1, num33);
                    row1.AccConvictionYrs = DataReaderExtender.GetNullableInt32(reader1, num34);
                    row1.BranchRPCD1 = DataReaderExtender.GetDefaultableString(reader1, num35);
                    row1.BranchRPCD2 = DataReaderExtender.GetDefaultableString(reader1, num36);
                    row1.PrintedDocsRequestInd = DataReaderExtender.GetDefaultableString(reader1, num37);
                    // Premium and amount columns are nullable decimals. Callers have to tell a
                    // missing amount apart from zero.
                    row1.QuotedPremAmt = DataReaderExtender.GetNullableDecimal(reader1, num38);
                    row1.NominalTermAmt = DataReaderExtender.GetNullableDecimal(reader1, num39);
                    row1.CurTermAmt = DataReaderExtender.GetNullableDecimal(reader1, num40);
                    row1.NetChangeAmt = DataReaderExtender.GetNullableDecimal(reader1, num41);
                    row1.WrittenAmt = DataReaderExtender.GetNullableDecimal(reader1, num42);
                    row1.RtEffDt = DataReaderExtender.GetNullableDateTime(reader1, num43);
                    row1.RenewalTerm = DataReaderExtender.GetNullableInt32(reader1, num44);
                    row1.RenewalBilMethodCd = DataReaderExtender.GetDefaultableString(reader1, num45);
                    row1.RenewalPayorCd = DataReaderExtender.GetDefaultableString(reader1, num46);
                    row1.NumLosses = DataReaderExtender.GetNullableInt32(reader1, num47);
                    row1.TotalLossAmt = DataReaderExtender.GetNullableDecimal(reader1, num48);
                    row1.AccConvictionInd = DataReaderExtender.GetDefaultableString(reader1, num49);
                    row1.CommPremAmt = DataReaderExtender.GetNullableDecimal(reader1, num50);
                    row1.EstTermAmt = DataReaderExtender.GetNullableDecimal(reader1, num51);
                    row1.AgentLastInspectDt = DataReaderExtender.GetNullableDateTime(reader1, num52);
                    row1.NumLossYears = DataReaderExtender.GetNullableInt32(reader1, num53);
                    table1.Add(row1);
                }
            }
            return table1;
        }
    }
}
