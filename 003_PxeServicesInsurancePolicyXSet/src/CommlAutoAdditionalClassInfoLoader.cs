/*
 * Reads the additional class rows for one XSET header ID from XSETCommlAutoAdditionalClassInfo and
 * returns them as an XSetTable<CommlAutoAdditionalClassInfoRow>. It binds the header ID, runs the
 * query through the CDatabase, resolves ordinals once and maps each record onto a new row.
 */
using System.Data;
using System.Data.SqlClient;

using PxeServices;
using PxeServices.Insurance.Policy.XSet;

using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlAutoAdditionalClassInfoLoader : XSetTableLoaderBase
    {
		/// <summary>
		/// The object behind the base result type is always the typed table. With no matching
		/// records, it is returned empty.
		/// </summary>
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			var xsetTable = new XSetTable<CommlAutoAdditionalClassInfoRow>();

			// This table links through ParentXSETID. The column list, the ordinal names and the
			// assignments must stay aligned.
			using (var cmd = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, AddClsCd, NumDays, NumIndividualsCovered, NumVeh\r\n                FROM XSETCommlAutoAdditionalClassInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID"))
			{
				var xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
				xsetHeaderIDParam.Value = xsetHeaderID;

				using (var dr = database.ExecuteReader(cmd))
				{

					// Ordinals are looked up before the first Read, so each record is read by
					// index.
					var _IDOrdinal = dr.GetOrdinal("XSetID");
					var _ParentXSETIDOrdinal = dr.GetOrdinal("ParentXSETID");
					var _LinkIndOrdinal = dr.GetOrdinal("LinkInd");
					var _AddClsCdOrdinal = dr.GetOrdinal("AddClsCd");
					var _NumDaysOrdinal = dr.GetOrdinal("NumDays");
					var _NumIndividualsCoveredOrdinal = dr.GetOrdinal("NumIndividualsCovered");
					var _NumVehOrdinal = dr.GetOrdinal("NumVeh");
                    
					while (dr.Read())
					{
					    var row = new CommlAutoAdditionalClassInfoRow();
					
						// XSetID has no null guard, unlike every other column in this table.
						row.XSetID = dr.GetInt32(_IDOrdinal);
						row.ParentXSETID = dr.GetNullableInt32(_ParentXSETIDOrdinal);
						row.LinkInd = dr.GetNullableInt32(_LinkIndOrdinal);
						row.AddClsCd = dr.GetDefaultableString(_AddClsCdOrdinal);
						// NumDays, NumIndividualsCovered and NumVeh are all counts, read with the
						// nullable int helper. AddClsCd is the only string column.
						row.NumDays = dr.GetNullableInt32(_NumDaysOrdinal);
						row.NumIndividualsCovered = dr.GetNullableInt32(_NumIndividualsCoveredOrdinal);
						row.NumVeh = dr.GetNullableInt32(_NumVehOrdinal);
                        
						xsetTable.Add(row);
					}
				}
			}
			return xsetTable;
		}
    }
}
