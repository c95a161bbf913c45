/*
 * Loads the claim party rows for one XSET header ID from XSETClaimPartyInfo into an
 * XSetTable<ClaimPartyInfoRow>. A parameterized SELECT is run through the CDatabase. Column
 * ordinals are fixed once, then each reader record is mapped field by field onto a new row and
 * appended. Nothing is cached on the loader between calls.
 */
using System;

using System.Data;
using System.Data.SqlClient;

using PxeServices;
using PxeServices.Insurance.Policy.XSet;

using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class ClaimPartyInfoLoader : XSetTableLoaderBase
    {
		/// <summary>
		/// Returns the concrete typed table behind the XSetTableBase signature. When no party
		/// record exists for the header, the table is simply empty.
		/// </summary>
		public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
		{
			var xsetTable = new XSetTable<ClaimPartyInfoRow>();

			// Column names here must match both the GetOrdinal calls and the row assignments
			// below. A column named in GetOrdinal but left out of this list fails the lookup
			// before the loop starts.
			using (var cmd = new SqlCommand("SELECT XSetID, RefXSETID, LinkInd, ClaimsPartyRoleCd, ClaimsPartyLocCd, PartyTitle, RelationToInsCd, UsePurpose, PermissionInd, OperatorAtFaultInd, Age, InjuryDesc, FatalInd, WhereTakenDesc, ActivityDesc, ContactLoc, ContactPeriod, InitialTreatmentCd, PreparedDt, ContactInsInd, TotalPaidAmt, PedestrianInd, InsVehInd, OtherVehInd, OtherDesc\r\n                FROM XSETClaimPartyInfo\r\n                WHERE XSETHeaderID = @XSETHeaderID"))
			{
				// The header ID travels as an Int parameter, which keeps it out of the SQL text.
				// Passing 7 returns only the party records whose XSETHeaderID is 7.
				var xsetHeaderIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
				xsetHeaderIDParam.Value = xsetHeaderID;

				// Disposal order is reader first, then command, whether Load finishes or throws.
				using (var dr = database.ExecuteReader(cmd))
				{

					// Looking ordinals up before the loop means each record costs only indexed
					// reads.
					var _IDOrdinal = dr.GetOrdinal("XSetID");
					var _RefXSETIDOrdinal = dr.GetOrdinal("RefXSETID");
					var _LinkIndOrdinal = dr.GetOrdinal("LinkInd");
					var _ClaimsPartyRoleCdOrdinal = dr.GetOrdinal("ClaimsPartyRoleCd");
					var _ClaimsPartyLocCdOrdinal = dr.GetOrdinal("ClaimsPartyLocCd");
					var _PartyTitleOrdinal = dr.GetOrdinal("PartyTitle");
					var _RelationToInsCdOrdinal = dr.GetOrdinal("RelationToInsCd");
					var _UsePurposeOrdinal = dr.GetOrdinal("UsePurpose");
					var _PermissionIndOrdinal = dr.GetOrdinal("PermissionInd");
					var _OperatorAtFaultIndOrdinal = dr.GetOrdinal("OperatorAtFaultInd");
					var _AgeOrdinal = dr.GetOrdinal("Age");
					var _InjuryDescOrdinal = dr.GetOrdinal("InjuryDesc");
					var _FatalIndOrdinal = dr.GetOrdinal("FatalInd");
					var _WhereTakenDescOrdinal = dr.GetOrdinal("WhereTakenDesc");
					var _ActivityDescOrdinal = dr.GetOrdinal("ActivityDesc");
					var _ContactLocOrdinal = dr.GetOrdinal("ContactLoc");
					var _ContactPeriodOrdinal = dr.GetOrdinal("ContactPeriod");
					var _InitialTreatmentCdOrdinal = dr.GetOrdinal("InitialTreatmentCd");
					var _PreparedDtOrdinal = dr.GetOrdinal("PreparedDt");
					var _ContactInsIndOrdinal = dr.GetOrdinal("ContactInsInd");
					var _TotalPaidAmtOrdinal = dr.GetOrdinal("TotalPaidAmt");
					var _PedestrianIndOrdinal = dr.GetOrdinal("PedestrianInd");
					var _InsVehIndOrdinal = dr.GetOrdinal("InsVehInd");
					var _OtherVehIndOrdinal = dr.GetOrdinal("OtherVehInd");
					var _OtherDescOrdinal = dr.GetOrdinal("OtherDesc");
                    
					while (dr.Read())
					{
					    var row = new ClaimPartyInfoRow();
					
                        // XSetID uses plain GetInt32, so the loader expects a value in that column
                        // for every matching record.
                        row.XSetID = dr.GetInt32(_IDOrdinal);
						row.RefXSETID = dr.GetNullableInt32(_RefXSETIDOrdinal);
						row.LinkInd = dr.GetNullableInt32(_LinkIndOrdinal);
						// Codes, indicators and descriptions in this table all go through
						// GetDefaultableString. Age is the only column read with a 16-bit helper.
						row.ClaimsPartyRoleCd = dr.GetDefaultableString(_ClaimsPartyRoleCdOrdinal);
						row.ClaimsPartyLocCd = dr.GetDefaultableString(_ClaimsPartyLocCdOrdinal);
						row.PartyTitle = dr.GetDefaultableString(_PartyTitleOrdinal);
						row.RelationToInsCd = dr.GetDefaultableString(_RelationToInsCdOrdinal);
						row.UsePurpose = dr.GetDefaultableString(_UsePurposeOrdinal);
						row.PermissionInd = dr.GetDefaultableString(_PermissionIndOrdinal);
						row.OperatorAtFaultInd = dr.GetDefaultableString(_OperatorAtFaultIndOrdinal);
						// Age is stored as a 16-bit column, so it is read as Int16; reading it as
						// Int32 would throw a cast error.
						// Widen to int? for the row while keeping null as null; a stored age of 42
						// becomes 42, a null age stays null rather than 0.
						row.Age = dr.GetNullableInt16(_AgeOrdinal);
						row.InjuryDesc = dr.GetDefaultableString(_InjuryDescOrdinal);
						row.FatalInd = dr.GetDefaultableString(_FatalIndOrdinal);
						row.WhereTakenDesc = dr.GetDefaultableString(_WhereTakenDescOrdinal);
						row.ActivityDesc = dr.GetDefaultableString(_ActivityDescOrdinal);
						row.ContactLoc = dr.GetDefaultableString(_ContactLocOrdinal);
						row.ContactPeriod = dr.GetDefaultableString(_ContactPeriodOrdinal);
						row.InitialTreatmentCd = dr.GetDefaultableString(_InitialTreatmentCdOrdinal);
						// PreparedDt is the table's only date column, and TotalPaidAmt below is
						// its only decimal.
						row.PreparedDt = dr.GetNullableDateTime(_PreparedDtOrdinal);
						row.ContactInsInd = dr.GetDefaultableString(_ContactInsIndOrdinal);
						row.TotalPaidAmt = dr.GetNullableDecimal(_TotalPaidAmtOrdinal);
						row.PedestrianInd = dr.GetDefaultableString(_PedestrianIndOrdinal);
						row.InsVehInd = dr.GetDefaultableString(_InsVehIndOrdinal);
						row.OtherVehInd = dr.GetDefaultableString(_OtherVehIndOrdinal);
						row.OtherDesc = dr.GetDefaultableString(_OtherDescOrdinal);
                        
						// There is no ORDER BY, so the rows keep the order in which the server
						// sends them.
						xsetTable.Add(row);
					}
				}
			}
			return xsetTable;
		}
    }
}
