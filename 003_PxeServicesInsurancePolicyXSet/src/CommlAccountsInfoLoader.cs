/*
 * Loads the commercial accounts rows for one XSET header ID from XSETCommlAccountsInfo into an
 * XSetTable<CommlAccountsInfoRow>. The header ID is bound as a parameter, ordinals are resolved
 * once, and each reader record is copied onto a new row and added to the table.
 */
using System.Data;
using System.Data.SqlClient;

using PxeServices;
using PxeServices.Insurance.Policy.XSet;

using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlAccountsInfoLoader : XSetTableLoaderBase
    {
		/// <summary>
		/// Returns the typed table behind the base-type signature. If nothing matches the header,
		/// it is empty rather than null.
		/// </summary>
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			var xsetTable = new XSetTable<CommlAccountsInfoRow>();

			// Unlike most loaders here, this SELECT has neither RefXSETID nor ParentXSETID. Each
			// row carries only its own XSetID and LinkInd.
			using (var cmd = new SqlCommand("SELECT XSetID, LinkInd, AnnSalesAmt, TotalPayrollAmt, CovToWallCd, OffPremisesExposureInd, DoorLockTcd, BANDMCarrierName, InstallationPct, ExpDt\r\n                FROM XSETCommlAccountsInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID"))
			{
				var xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
				xsetHeaderIDParam.Value = xsetHeaderID;

				using (var dr = database.ExecuteReader(cmd))
				{

					// A column named here but missing from the SELECT makes the lookup fail before
					// the loop runs.
					var _IDOrdinal = dr.GetOrdinal("XSetID");
					var _LinkIndOrdinal = dr.GetOrdinal("LinkInd");
					var _AnnSalesAmtOrdinal = dr.GetOrdinal("AnnSalesAmt");
					var _TotalPayrollAmtOrdinal = dr.GetOrdinal("TotalPayrollAmt");
					var _CovToWallCdOrdinal = dr.GetOrdinal("CovToWallCd");
					var _OffPremisesExposureIndOrdinal = dr.GetOrdinal("OffPremisesExposureInd");
					var _DoorLockTcdOrdinal = dr.GetOrdinal("DoorLockTcd");
					var _BANDMCarrierNameOrdinal = dr.GetOrdinal("BANDMCarrierName");
					var _InstallationPctOrdinal = dr.GetOrdinal("InstallationPct");
					var _ExpDtOrdinal = dr.GetOrdinal("ExpDt");
                    
					while (dr.Read())
					{
					    var row = new CommlAccountsInfoRow();
					
                        // XSetID is read with plain GetInt32, so a value is expected in every
                        // matching record.
                        row.XSetID = dr.GetInt32(_IDOrdinal);
						row.LinkInd = dr.GetNullableInt32(_LinkIndOrdinal);
						// AnnSalesAmt, TotalPayrollAmt and InstallationPct are the three decimal
						// columns. A percentage is read with the same helper as the money amounts.
						row.AnnSalesAmt = dr.GetNullableDecimal(_AnnSalesAmtOrdinal);
						row.TotalPayrollAmt = dr.GetNullableDecimal(_TotalPayrollAmtOrdinal);
						row.CovToWallCd = dr.GetDefaultableString(_CovToWallCdOrdinal);
						row.OffPremisesExposureInd = dr.GetDefaultableString(_OffPremisesExposureIndOrdinal);
						row.DoorLockTcd = dr.GetDefaultableString(_DoorLockTcdOrdinal);
						row.BANDMCarrierName = dr.GetDefaultableString(_BANDMCarrierNameOrdinal);
						row.InstallationPct = dr.GetNullableDecimal(_InstallationPctOrdinal);
						// ExpDt is the table's only date column.
						row.ExpDt = dr.GetNullableDateTime(_ExpDtOrdinal);
                        
						xsetTable.Add(row);
					}
				}
			}
			return xsetTable;
		}
    }
}
