/*
 * Reads the claim occurrence rows stored under one XSET header ID from XSETClaimOccurance and
 * returns them as a typed table. Load builds a parameterized SELECT and runs it through the
 * CDatabase. It resolves each column's ordinal once, then walks the reader, copying the columns of
 * each record into a new ClaimOccuranceRow and adding it to the table. The class keeps no state
 * between calls, so each call to Load stands alone.
 */
using System.Data;
using System.Data.SqlClient;

using PxeServices;
using PxeServices.Insurance.Policy.XSet;

using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class ClaimOccuranceLoader : XSetTableLoaderBase
    {
		/// <summary>
		/// The declared result is XSetTableBase, but the object built and returned here is always
		/// an XSetTable&lt;ClaimOccuranceRow&gt;. If no record matches the header ID, the loop
		/// never runs and an empty table comes back rather than null.
		/// </summary>
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			var xsetTable = new XSetTable<ClaimOccuranceRow>();

			// Three things must stay in step: this column list, the GetOrdinal names below and the
			// row assignments. A new field needs all three. A name passed to GetOrdinal that this
			// SELECT lacks makes the lookup fail before any row is read.
			using (var cmd = new SqlCommand("SELECT XSetID, RefXSETID, LinkInd, ClaimTcd, AgencyClaimId, CompanyClaimId, PolicyRenewalInd, ClaimStatusCd, PrevioslyRptInd, RptDt, RptNo, LossDt, LossTime, LossSummaryDesc, IncidentDesc, DamageDesc, ResponsibleDept, WhereOccuredDesc, LocCd, LocNo, AddClaimsInd, CatastropheCd, ViolationsCitationsInd, ProbableIncurredAmt, AdjusterNo, AdjusterAssignedDt, RetroDt, ReservedAmt, SiteLocCd, ReportedBy, ReportedTo, FICONo, LossCauseCd, AuthorityContacted\r\n                FROM XSETClaimOccurance\r\n                WHERE XSETHeaderID = @XSETHeaderID"))
			{
				// The header ID is bound as a typed Int parameter, not pasted into the SQL text.
				// For header ID 42, only records with XSETHeaderID = 42 come back.
				var xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
				xsetHeaderIDParam.Value = xsetHeaderID;

				// The two using blocks dispose the reader and then the command, both when the loop
				// finishes and when a read throws.
				using (var dr = database.ExecuteReader(cmd))
				{

					// Ordinals are resolved once, before the loop, so every record is read by
					// index instead of by name. The XSetID column's ordinal is kept under the
					// shorter name _IDOrdinal.
					var _IDOrdinal = dr.GetOrdinal("XSetID");
					var _RefXSETIDOrdinal = dr.GetOrdinal("RefXSETID");
					var _LinkIndOrdinal = dr.GetOrdinal("LinkInd");
					var _ClaimTcdOrdinal = dr.GetOrdinal("ClaimTcd");
					var _AgencyClaimIdOrdinal = dr.GetOrdinal("AgencyClaimId");
					var _CompanyClaimIdOrdinal = dr.GetOrdinal("CompanyClaimId");
					var _PolicyRenewalIndOrdinal = dr.GetOrdinal("PolicyRenewalInd");
					var _ClaimStatusCdOrdinal = dr.GetOrdinal("ClaimStatusCd");
					var _PrevioslyRptIndOrdinal = dr.GetOrdinal("PrevioslyRptInd");
					var _RptDtOrdinal = dr.GetOrdinal("RptDt");
					var _RptNoOrdinal = dr.GetOrdinal("RptNo");
					var _LossDtOrdinal = dr.GetOrdinal("LossDt");
					var _LossTimeOrdinal = dr.GetOrdinal("LossTime");
					var _LossSummaryDescOrdinal = dr.GetOrdinal("LossSummaryDesc");
					var _IncidentDescOrdinal = dr.GetOrdinal("IncidentDesc");
					var _DamageDescOrdinal = dr.GetOrdinal("DamageDesc");
					var _ResponsibleDeptOrdinal = dr.GetOrdinal("ResponsibleDept");
					var _WhereOccuredDescOrdinal = dr.GetOrdinal("WhereOccuredDesc");
					var _LocCdOrdinal = dr.GetOrdinal("LocCd");
					var _LocNoOrdinal = dr.GetOrdinal("LocNo");
					var _AddClaimsIndOrdinal = dr.GetOrdinal("AddClaimsInd");
					var _CatastropheCdOrdinal = dr.GetOrdinal("CatastropheCd");
					var _ViolationsCitationsIndOrdinal = dr.GetOrdinal("ViolationsCitationsInd");
					var _ProbableIncurredAmtOrdinal = dr.GetOrdinal("ProbableIncurredAmt");
					var _AdjusterNoOrdinal = dr.GetOrdinal("AdjusterNo");
					var _AdjusterAssignedDtOrdinal = dr.GetOrdinal("AdjusterAssignedDt");
					var _RetroDtOrdinal = dr.GetOrdinal("RetroDt");
					var _ReservedAmtOrdinal = dr.GetOrdinal("ReservedAmt");
					var _SiteLocCdOrdinal = dr.GetOrdinal("SiteLocCd");
					var _ReportedByOrdinal = dr.GetOrdinal("ReportedBy");
					var _ReportedToOrdinal = dr.GetOrdinal("ReportedTo");
					var _FICONoOrdinal = dr.GetOrdinal("FICONo");
					var _LossCauseCdOrdinal = dr.GetOrdinal("LossCauseCd");
					var _AuthorityContactedOrdinal = dr.GetOrdinal("AuthorityContacted");
                    
					// The query has no ORDER BY, so rows enter the table in whatever order the
					// server returns them.
					while (dr.Read())
					{
					    var row = new ClaimOccuranceRow();
					
						// XSetID is read with plain GetInt32, so every matching record is expected
						// to carry a value in that column. All other columns go through the
						// Nullable or Defaultable helpers.
						row.XSetID = dr.GetInt32(_IDOrdinal);
						row.RefXSETID = dr.GetNullableInt32(_RefXSETIDOrdinal);
						row.LinkInd = dr.GetNullableInt32(_LinkIndOrdinal);
						// Each column's helper follows its SQL type. Codes, indicators and text
						// use GetDefaultableString, dates use GetNullableDateTime, counts and
						// links use GetNullableInt32, and money uses GetNullableDecimal. A new
						// field must use the helper that matches its column type.
						row.ClaimTcd = dr.GetDefaultableString(_ClaimTcdOrdinal);
						row.AgencyClaimId = dr.GetDefaultableString(_AgencyClaimIdOrdinal);
						row.CompanyClaimId = dr.GetDefaultableString(_CompanyClaimIdOrdinal);
						row.PolicyRenewalInd = dr.GetDefaultableString(_PolicyRenewalIndOrdinal);
						row.ClaimStatusCd = dr.GetDefaultableString(_ClaimStatusCdOrdinal);
						row.PrevioslyRptInd = dr.GetDefaultableString(_PrevioslyRptIndOrdinal);
						row.RptDt = dr.GetNullableDateTime(_RptDtOrdinal);
						row.RptNo = dr.GetDefaultableString(_RptNoOrdinal);
						row.LossDt = dr.GetNullableDateTime(_LossDtOrdinal);
						// LossTime is read as a string, unlike LossDt, so the text is carried as
						// stored and is never merged with the loss date here.
						row.LossTime = dr.GetDefaultableString(_LossTimeOrdinal);
						row.LossSummaryDesc = dr.GetDefaultableString(_LossSummaryDescOrdinal);
						row.IncidentDesc = dr.GetDefaultableString(_IncidentDescOrdinal);
						row.DamageDesc = dr.GetDefaultableString(_DamageDescOrdinal);
						row.ResponsibleDept = dr.GetDefaultableString(_ResponsibleDeptOrdinal);
						row.WhereOccuredDesc = dr.GetDefaultableString(_WhereOccuredDescOrdinal);
						row.LocCd = dr.GetDefaultableString(_LocCdOrdinal);
						row.LocNo = dr.GetNullableInt32(_LocNoOrdinal);
						row.AddClaimsInd = dr.GetDefaultableString(_AddClaimsIndOrdinal);
						row.CatastropheCd = dr.GetDefaultableString(_CatastropheCdOrdinal);
						row.ViolationsCitationsInd = dr.GetDefaultableString(_ViolationsCitationsIndOrdinal);
						// ProbableIncurredAmt and, further down, ReservedAmt are the only decimal
						// columns in this table.
						row.ProbableIncurredAmt = dr.GetNullableDecimal(_ProbableIncurredAmtOrdinal);
						row.AdjusterNo = dr.GetDefaultableString(_AdjusterNoOrdinal);
						row.AdjusterAssignedDt = dr.GetNullableDateTime(_AdjusterAssignedDtOrdinal);
						row.RetroDt = dr.GetNullableDateTime(_RetroDtOrdinal);
						row.ReservedAmt = dr.GetNullableDecimal(_ReservedAmtOrdinal);
						row.SiteLocCd = dr.GetDefaultableString(_SiteLocCdOrdinal);
						row.ReportedBy = dr.GetDefaultableString(_ReportedByOrdinal);
						row.ReportedTo = dr.GetDefaultableString(_ReportedToOrdinal);
						row.FICONo = dr.GetDefaultableString(_FICONoOrdinal);
						row.LossCauseCd = dr.GetDefaultableString(_LossCauseCdOrdinal);
						row.AuthorityContacted = dr.GetDefaultableString(_AuthorityContactedOrdinal);
                        
						// Rows are added one by one as they are filled. If a read throws partway
						// through, the exception leaves Load, so the half-built table is never
						// returned.
						xsetTable.Add(row);
					}
				}
			}
			return xsetTable;
		}
    }
}
