/*
 * Reads the payment detail rows for one XSET header ID from XSETClaimPaymentDetail into an
 * XSetTable<ClaimPaymentDetailRow>. Its steps are the same as the other table loaders: a
 * parameterized query, ordinals resolved once, then one row built and added per reader record.
 */
using System.Data;
using System.Data.SqlClient;

using PxeServices;
using PxeServices.Insurance.Policy.XSet;

using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class ClaimPaymentDetailLoader : XSetTableLoaderBase
    {
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			var xsetTable = new XSetTable<ClaimPaymentDetailRow>();

			// Unlike the occurrence and payment loaders, this table links through ParentXSETID
			// rather than RefXSETID. The column list, the ordinal names and the assignments must
			// agree.
			using (var cmd = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, CovCd, Amt\r\n                FROM XSETClaimPaymentDetail\r\n                WHERE XSETHeaderID = @XSETHeaderID"))
			{
				var xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
				xsetHeaderIDParam.Value = xsetHeaderID;

				using (var dr = database.ExecuteReader(cmd))
				{

					// Ordinals are resolved before the first Read, so the loop reads by index.
					var _IDOrdinal = dr.GetOrdinal("XSetID");
					var _ParentXSETIDOrdinal = dr.GetOrdinal("ParentXSETID");
					var _LinkIndOrdinal = dr.GetOrdinal("LinkInd");
					var _CovCdOrdinal = dr.GetOrdinal("CovCd");
					var _AmtOrdinal = dr.GetOrdinal("Amt");
                    
					while (dr.Read())
					{
					    var row = new ClaimPaymentDetailRow();
					
                        // XSetID is read without a null guard, while ParentXSETID and LinkInd use
                        // the nullable helper.
                        row.XSetID = dr.GetInt32(_IDOrdinal);
						row.ParentXSETID = dr.GetNullableInt32(_ParentXSETIDOrdinal);
						row.LinkInd = dr.GetNullableInt32(_LinkIndOrdinal);
						row.CovCd = dr.GetDefaultableString(_CovCdOrdinal);
						// Amt is read as a nullable decimal. With no records, the empty table is
						// returned.
						row.Amt = dr.GetNullableDecimal(_AmtOrdinal);
                        
						xsetTable.Add(row);
					}
				}
			}
			return xsetTable;
		}
    }
}
