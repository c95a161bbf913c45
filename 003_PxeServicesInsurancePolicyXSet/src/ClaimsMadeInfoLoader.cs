/*
 * Reads the claims-made rows for one XSET header ID from XSETClaimsMadeInfo and returns them as an
 * XSetTable<ClaimsMadeInfoRow>. Load binds the header ID, runs the SELECT through the CDatabase
 * and resolves each column ordinal once. It then builds one ClaimsMadeInfoRow per reader record
 * and appends it to the table. The loader keeps no state, so separate calls do not affect each
 * other.
 */
using System.Data;
using System.Data.SqlClient;

using PxeServices;
using PxeServices.Insurance.Policy.XSet;

using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class ClaimsMadeInfoLoader : XSetTableLoaderBase
    {
		/// <summary>
		/// The object behind the XSetTableBase result is always the typed claims-made table. It is
		/// returned empty when the header has no matching records.
		/// </summary>
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			var xsetTable = new XSetTable<ClaimsMadeInfoRow>();

			// This table links through ParentXSETID. The SELECT list, the GetOrdinal names and the
			// assignments must list the same columns.
			using (var cmd = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, UnLimitedPACInd, CurRetroDt, ProposedRetroDt, UninterruptedCMCEDt, DiscoveryPeriod, DiscoveryPct, DiscoveryPremAmt, RetroCovInd, ClaimsMadeInd, KnownAccExcludedInd\r\n                FROM XSETClaimsMadeInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID"))
			{
				var xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
				xsetHeaderIDParam.Value = xsetHeaderID;

				using (var dr = database.ExecuteReader(cmd))
				{

					// Ordinals are fixed before the loop, so every record is read by index. A name
					// absent from the SELECT fails here, before any row is built.
					var _IDOrdinal = dr.GetOrdinal("XSetID");
					var _ParentXSETIDOrdinal = dr.GetOrdinal("ParentXSETID");
					var _LinkIndOrdinal = dr.GetOrdinal("LinkInd");
					var _UnLimitedPACIndOrdinal = dr.GetOrdinal("UnLimitedPACInd");
					var _CurRetroDtOrdinal = dr.GetOrdinal("CurRetroDt");
					var _ProposedRetroDtOrdinal = dr.GetOrdinal("ProposedRetroDt");
					var _UninterruptedCMCEDtOrdinal = dr.GetOrdinal("UninterruptedCMCEDt");
					var _DiscoveryPeriodOrdinal = dr.GetOrdinal("DiscoveryPeriod");
					var _DiscoveryPctOrdinal = dr.GetOrdinal("DiscoveryPct");
					var _DiscoveryPremAmtOrdinal = dr.GetOrdinal("DiscoveryPremAmt");
					var _RetroCovIndOrdinal = dr.GetOrdinal("RetroCovInd");
					var _ClaimsMadeIndOrdinal = dr.GetOrdinal("ClaimsMadeInd");
					var _KnownAccExcludedIndOrdinal = dr.GetOrdinal("KnownAccExcludedInd");
                    
					while (dr.Read())
					{
					    var row = new ClaimsMadeInfoRow();
					
						// XSetID is read with plain GetInt32, so a value is expected in every
						// matching record.
						row.XSetID = dr.GetInt32(_IDOrdinal);
						row.ParentXSETID = dr.GetNullableInt32(_ParentXSETIDOrdinal);
						row.LinkInd = dr.GetNullableInt32(_LinkIndOrdinal);
						row.UnLimitedPACInd = dr.GetDefaultableString(_UnLimitedPACIndOrdinal);
						// Three date columns follow: CurRetroDt, ProposedRetroDt and
						// UninterruptedCMCEDt. All go through the nullable date helper, so each
						// can be read independently of the others.
						row.CurRetroDt = dr.GetNullableDateTime(_CurRetroDtOrdinal);
						row.ProposedRetroDt = dr.GetNullableDateTime(_ProposedRetroDtOrdinal);
						row.UninterruptedCMCEDt = dr.GetNullableDateTime(_UninterruptedCMCEDtOrdinal);
						// DiscoveryPeriod is read as an integer, while DiscoveryPct and
						// DiscoveryPremAmt are both decimals. The percentage and the premium
						// amount therefore share a type even though they measure different things.
						row.DiscoveryPeriod = dr.GetNullableInt32(_DiscoveryPeriodOrdinal);
						row.DiscoveryPct = dr.GetNullableDecimal(_DiscoveryPctOrdinal);
						row.DiscoveryPremAmt = dr.GetNullableDecimal(_DiscoveryPremAmtOrdinal);
						row.RetroCovInd = dr.GetDefaultableString(_RetroCovIndOrdinal);
						row.ClaimsMadeInd = dr.GetDefaultableString(_ClaimsMadeIndOrdinal);
						row.KnownAccExcludedInd = dr.GetDefaultableString(_KnownAccExcludedIndOrdinal);
                        
						// Rows are appended in reader order, which has no ORDER BY behind it.
						xsetTable.Add(row);
					}
				}
			}
			return xsetTable;
		}
    }
}
