/*
 * Loads the drive-other-car rows for one XSET header ID from XSETCommlAutoDriveOtherCarInfo into
 * an XSetTable<CommlAutoDriveOtherCarInfoRow>. The header ID is bound as an Int parameter,
 * ordinals are resolved once, and each reader record becomes a new row appended in reader order.
 */
using System.Data;
using System.Data.SqlClient;

using PxeServices;
using PxeServices.Insurance.Policy.XSet;

using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlAutoDriveOtherCarInfoLoader : XSetTableLoaderBase
    {
		/// <summary>
		/// The XSetTableBase result is always the typed table, empty when no record matches.
		/// </summary>
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			var xsetTable = new XSetTable<CommlAutoDriveOtherCarInfoRow>();

			// Rows link to their parent through ParentXSETID. Any column added here also needs a
			// GetOrdinal call and an assignment.
			using (var cmd = new SqlCommand("SELECT XSetID, ParentXSETID, LinkInd, DOCClsCd, FinRespDOCCertInd, NumIndividualsCovered, NumEmp\r\n                FROM XSETCommlAutoDriveOtherCarInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID"))
			{
				var xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
				xsetHeaderIDParam.Value = xsetHeaderID;

				using (var dr = database.ExecuteReader(cmd))
				{

					// Ordinals are resolved before the loop. A name missing from the SELECT makes
					// the lookup fail before any row is built.
					var _IDOrdinal = dr.GetOrdinal("XSetID");
					var _ParentXSETIDOrdinal = dr.GetOrdinal("ParentXSETID");
					var _LinkIndOrdinal = dr.GetOrdinal("LinkInd");
					var _DOCClsCdOrdinal = dr.GetOrdinal("DOCClsCd");
					var _FinRespDOCCertIndOrdinal = dr.GetOrdinal("FinRespDOCCertInd");
					var _NumIndividualsCoveredOrdinal = dr.GetOrdinal("NumIndividualsCovered");
					var _NumEmpOrdinal = dr.GetOrdinal("NumEmp");
                    
					while (dr.Read())
					{
					    var row = new CommlAutoDriveOtherCarInfoRow();
					
                        // XSetID is read with plain GetInt32, so a value is expected in every
                        // matching record.
                        row.XSetID = dr.GetInt32(_IDOrdinal);
						row.ParentXSETID = dr.GetNullableInt32(_ParentXSETIDOrdinal);
						row.LinkInd = dr.GetNullableInt32(_LinkIndOrdinal);
						row.DOCClsCd = dr.GetDefaultableString(_DOCClsCdOrdinal);
						// FinRespDOCCertInd is read as a string through the defaultable helper,
						// like the other indicators. NumIndividualsCovered and NumEmp are nullable
						// ints.
						row.FinRespDOCCertInd = dr.GetDefaultableString(_FinRespDOCCertIndOrdinal);
						row.NumIndividualsCovered = dr.GetNullableInt32(_NumIndividualsCoveredOrdinal);
						row.NumEmp = dr.GetNullableInt32(_NumEmpOrdinal);
                        
						xsetTable.Add(row);
					}
				}
			}
			return xsetTable;
		}
    }
}
