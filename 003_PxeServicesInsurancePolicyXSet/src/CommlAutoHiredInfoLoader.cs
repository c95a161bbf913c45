/*
 * Reads the hired auto rows for one XSET header ID from XSETCommlAutoHiredInfo and returns them as
 * an XSetTable<CommlAutoHiredInfoRow>. Load binds the header ID and runs the SELECT through the
 * CDatabase. It resolves all column ordinals once, then builds one CommlAutoHiredInfoRow per
 * reader record and adds it to the table. Liability and physical-damage columns come in matching
 * pairs, each read with the same helper as its partner.
 */
using System.Data;
using System.Data.SqlClient;

using PxeServices;
using PxeServices.Insurance.Policy.XSet;

using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlAutoHiredInfoLoader : XSetTableLoaderBase
    {
		/// <summary>
		/// The declared result is XSetTableBase, but the object returned is always the typed
		/// hired-auto table. It is empty when the header has no records.
		/// </summary>
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			var xsetTable = new XSetTable<CommlAutoHiredInfoRow>();

			// This table links through ParentXSETID. The SELECT list, the ordinal lookups and the
			// assignments must list the same columns.
			using (var cmd = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, HiredLiabCostAmt, HiredPDCostAmt, HiredLiabClsCd, HiredPDClsCd, HiredLiabMinInd, HiredPDMinInd, HiredLiabRt, HiredPDRt, NumDays, NumVeh, IfAnyRtgBasisInd, CovIsCd\r\n                FROM XSETCommlAutoHiredInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID"))
			{
				var xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
				xsetHeaderIDParam.Value = xsetHeaderID;

				using (var dr = database.ExecuteReader(cmd))
				{

					// Ordinals are fixed before the first Read, so the loop reads by index. A
					// misspelled or missing column fails here, before any row exists.
					var _IDOrdinal = dr.GetOrdinal("XSetID");
					var _ParentXSETIDOrdinal = dr.GetOrdinal("ParentXSETID");
					var _LinkIndOrdinal = dr.GetOrdinal("LinkInd");
					var _HiredLiabCostAmtOrdinal = dr.GetOrdinal("HiredLiabCostAmt");
					var _HiredPDCostAmtOrdinal = dr.GetOrdinal("HiredPDCostAmt");
					var _HiredLiabClsCdOrdinal = dr.GetOrdinal("HiredLiabClsCd");
					var _HiredPDClsCdOrdinal = dr.GetOrdinal("HiredPDClsCd");
					var _HiredLiabMinIndOrdinal = dr.GetOrdinal("HiredLiabMinInd");
					var _HiredPDMinIndOrdinal = dr.GetOrdinal("HiredPDMinInd");
					var _HiredLiabRtOrdinal = dr.GetOrdinal("HiredLiabRt");
					var _HiredPDRtOrdinal = dr.GetOrdinal("HiredPDRt");
					var _NumDaysOrdinal = dr.GetOrdinal("NumDays");
					var _NumVehOrdinal = dr.GetOrdinal("NumVeh");
					var _IfAnyRtgBasisIndOrdinal = dr.GetOrdinal("IfAnyRtgBasisInd");
					var _CovIsCdOrdinal = dr.GetOrdinal("CovIsCd");
                    
					while (dr.Read())
					{
					    var row = new CommlAutoHiredInfoRow();
					
						// XSetID is read with plain GetInt32, so a value is expected in every
						// matching record.
						row.XSetID = dr.GetInt32(_IDOrdinal);
						row.ParentXSETID = dr.GetNullableInt32(_ParentXSETIDOrdinal);
						row.LinkInd = dr.GetNullableInt32(_LinkIndOrdinal);
						// The cost amounts and, further down, the rates are all decimals. The cost
						// pair and the rate pair use the same nullable decimal helper.
						row.HiredLiabCostAmt = dr.GetNullableDecimal(_HiredLiabCostAmtOrdinal);
						row.HiredPDCostAmt = dr.GetNullableDecimal(_HiredPDCostAmtOrdinal);
						row.HiredLiabClsCd = dr.GetDefaultableString(_HiredLiabClsCdOrdinal);
						row.HiredPDClsCd = dr.GetDefaultableString(_HiredPDClsCdOrdinal);
						// The two minimum indicators are read as strings, like every other
						// indicator and class code in this table.
						row.HiredLiabMinInd = dr.GetDefaultableString(_HiredLiabMinIndOrdinal);
						row.HiredPDMinInd = dr.GetDefaultableString(_HiredPDMinIndOrdinal);
						row.HiredLiabRt = dr.GetNullableDecimal(_HiredLiabRtOrdinal);
						row.HiredPDRt = dr.GetNullableDecimal(_HiredPDRtOrdinal);
						// NumDays and NumVeh are the only integer columns besides the link IDs.
						row.NumDays = dr.GetNullableInt32(_NumDaysOrdinal);
						row.NumVeh = dr.GetNullableInt32(_NumVehOrdinal);
						row.IfAnyRtgBasisInd = dr.GetDefaultableString(_IfAnyRtgBasisIndOrdinal);
						row.CovIsCd = dr.GetDefaultableString(_CovIsCdOrdinal);
                        
						// Rows are appended in reader order. Because the query has no ORDER BY,
						// that order is whatever the server returns.
						xsetTable.Add(row);
					}
				}
			}
			return xsetTable;
		}
    }
}
