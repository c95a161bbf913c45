/*
 * Loads the claim payment rows for one XSET header ID from XSETClaimPayment and returns them as an
 * XSetTable<ClaimPaymentRow>. The header ID is bound as a parameter and the query is run through
 * the CDatabase. Ordinals are resolved once, and each record becomes a ClaimPaymentRow added in
 * reader order.
 */
using System.Data;
using System.Data.SqlClient;

using PxeServices;
using PxeServices.Insurance.Policy.XSet;

using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class ClaimPaymentLoader : XSetTableLoaderBase
    {
		/// <summary>
		/// The declared return is the base table type, but the object is always the typed payment
		/// table. It is empty, not null, when nothing matches.
		/// </summary>
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			var xsetTable = new XSetTable<ClaimPaymentRow>();

			// Each name in this SELECT is echoed in a GetOrdinal call and an assignment below.
			// Renaming a column means changing all three.
			using (var cmd = new SqlCommand("SELECT XSetID, RefXSETID, LinkInd, IssuedDt, DraftNo, AcctNo, Amt, PaidBy, PaidTo, MethodPymtCd, LOBCd\r\n                FROM XSETClaimPayment\r\n                WHERE XSETHeaderID = @XSETHeaderID"))
			{
				var xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
				xsetHeaderIDParam.Value = xsetHeaderID;

				// The reader is disposed before the command, including when a read throws.
				using (var dr = database.ExecuteReader(cmd))
				{

					var _IDOrdinal = dr.GetOrdinal("XSetID");
					var _RefXSETIDOrdinal = dr.GetOrdinal("RefXSETID");
					var _LinkIndOrdinal = dr.GetOrdinal("LinkInd");
					var _IssuedDtOrdinal = dr.GetOrdinal("IssuedDt");
					var _DraftNoOrdinal = dr.GetOrdinal("DraftNo");
					var _AcctNoOrdinal = dr.GetOrdinal("AcctNo");
					var _AmtOrdinal = dr.GetOrdinal("Amt");
					var _PaidByOrdinal = dr.GetOrdinal("PaidBy");
					var _PaidToOrdinal = dr.GetOrdinal("PaidTo");
					var _MethodPymtCdOrdinal = dr.GetOrdinal("MethodPymtCd");
					var _LOBCdOrdinal = dr.GetOrdinal("LOBCd");
                    
					// With no ORDER BY in the query, row order follows whatever the server
					// returns.
					while (dr.Read())
					{
					    var row = new ClaimPaymentRow();
					
						row.XSetID = dr.GetInt32(_IDOrdinal);
						row.RefXSETID = dr.GetNullableInt32(_RefXSETIDOrdinal);
						row.LinkInd = dr.GetNullableInt32(_LinkIndOrdinal);
						// IssuedDt is the only date column here and is read with the nullable date
						// helper.
						row.IssuedDt = dr.GetNullableDateTime(_IssuedDtOrdinal);
						row.DraftNo = dr.GetDefaultableString(_DraftNoOrdinal);
						row.AcctNo = dr.GetDefaultableString(_AcctNoOrdinal);
						// Amt is the only decimal column. DraftNo and AcctNo are read as strings,
						// so any leading zeros in stored values come through unchanged.
						row.Amt = dr.GetNullableDecimal(_AmtOrdinal);
						row.PaidBy = dr.GetDefaultableString(_PaidByOrdinal);
						row.PaidTo = dr.GetDefaultableString(_PaidToOrdinal);
						row.MethodPymtCd = dr.GetDefaultableString(_MethodPymtCdOrdinal);
						row.LOBCd = dr.GetDefaultableString(_LOBCdOrdinal);
                        
						xsetTable.Add(row);
					}
				}
			}
			return xsetTable;
		}
    }
}
