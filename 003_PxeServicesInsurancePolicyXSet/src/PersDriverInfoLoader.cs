/*
 * Loads the XSETPersDriverInfo records for one XSET header into an XSetTable of PersDriverInfoRow,
 * one row object per driver record returned. Load builds a query filtered on XSETHeaderID, binds
 * the header ID as an Int parameter and runs it through CDatabase.ExecuteReader. It resolves all
 * 28 column ordinals before the read loop and then copies each column into the matching row field.
 * Every indicator and code column is read as a string, every date column as a nullable DateTime,
 * and ParentXSetId, LinkInd and PKGRefXSETID as nullable integers.
 */
using PxeServices;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    /// <summary>
    /// Derives from XSetTableLoaderBase and overrides only Load, declaring no fields of its own.
    /// </summary>
    public class PersDriverInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<PersDriverInfoRow> table = new XSetTable<PersDriverInfoRow>();

            // Twenty-eight columns are selected. Adding one means listing it here, resolving its
            // ordinal and assigning it in the loop, in all three places.
            string sqlQuery = @"SELECT XSetID, ParentXSetId, LinkInd, PKGRefXSETID, DrvTcd, RelationshipTACd, ResdCustodyInd, OccupationClsCd, DrvTrainingCd, GoodStudentCd, DistStudentInd, DefensiveDrvCd, MatureDrvInd, RestrictedInd, GoodDrvInd, GoodStudentDt, DrvTCDt, DefensiveDrvDt, MatureDrvDt, GoodStudentExpDt, MatureDrvExpDt, DefensiveDrvExpDt, DrvAssignedRiskInd, AssignedRiskReasonCd, SuspendedRevokedInd, SuspensionReasonCd, PhysicallyImpairedInd, ReinstatementDt
                FROM XSETPersDriverInfo
                WHERE XSETHeaderID = @XSETHeaderID";

            var cmd = new System.Data.SqlClient.SqlCommand(sqlQuery);

            var param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param.Value = xsetHeaderID;

            // The reader is disposed at the end of the using block whether the loop finishes or a
            // getter throws. If a getter throws, the partly filled table is discarded with the
            // exception.
            using (System.Data.IDataReader rawReader = database.ExecuteReader(cmd))
            {
                // Resolving ordinals before the first Read means a missing column fails the whole
                // call up front rather than midway through the rows.
                int ord_XSETID = rawReader.GetOrdinal("XSetID");
                int ord_ParentXSetId = rawReader.GetOrdinal("ParentXSetId");
                int ord_LinkInd = rawReader.GetOrdinal("LinkInd");
                int ord_PKGRefXSETID = rawReader.GetOrdinal("PKGRefXSETID");
                int ord_DrvTcd = rawReader.GetOrdinal("DrvTcd");
                int ord_RelationshipTACd = rawReader.GetOrdinal("RelationshipTACd");
                int ord_ResdCustodyInd = rawReader.GetOrdinal("ResdCustodyInd");
                int ord_OccupationClsCd = rawReader.GetOrdinal("OccupationClsCd");
                int ord_DrvTrainingCd = rawReader.GetOrdinal("DrvTrainingCd");
                int ord_GoodStudentCd = rawReader.GetOrdinal("GoodStudentCd");
                int ord_DistStudentInd = rawReader.GetOrdinal("DistStudentInd");
                int ord_DefensiveDrvCd = rawReader.GetOrdinal("DefensiveDrvCd");
                int ord_MatureDrvInd = rawReader.GetOrdinal("MatureDrvInd");
                int ord_RestrictedInd = rawReader.GetOrdinal("RestrictedInd");
                int ord_GoodDrvInd = rawReader.GetOrdinal("GoodDrvInd");
                int ord_GoodStudentDt = rawReader.GetOrdinal("GoodStudentDt");
                int ord_DrvTCDt = rawReader.GetOrdinal("DrvTCDt");
                int ord_DefensiveDrvDt = rawReader.GetOrdinal("DefensiveDrvDt");
                int ord_MatureDrvDt = rawReader.GetOrdinal("MatureDrvDt");
                int ord_GoodStudentExpDt = rawReader.GetOrdinal("GoodStudentExpDt");
                int ord_MatureDrvExpDt = rawReader.GetOrdinal("MatureDrvExpDt");
                int ord_DefensiveDrvExpDt = rawReader.GetOrdinal("DefensiveDrvExpDt");
                int ord_DrvAssignedRiskInd = rawReader.GetOrdinal("DrvAssignedRiskInd");
                int ord_AssignedRiskReasonCd = rawReader.GetOrdinal("AssignedRiskReasonCd");
                int ord_SuspendedRevokedInd = rawReader.GetOrdinal("SuspendedRevokedInd");
                int ord_SuspensionReasonCd = rawReader.GetOrdinal("SuspensionReasonCd");
                int ord_PhysicallyImpairedInd = rawReader.GetOrdinal("PhysicallyImpairedInd");
                int ord_ReinstatementDt = rawReader.GetOrdinal("ReinstatementDt");
                while (rawReader.Read())
                {
                    PersDriverInfoRow row = new PersDriverInfoRow();
                    // XSetID is the one column read with plain GetInt32, unlike every other column
                    // in this row.
                    row.XSetID = rawReader.GetInt32(ord_XSETID);
                    row.ParentXSetId = rawReader.GetNullableInt32(ord_ParentXSetId);
                    row.LinkInd = rawReader.GetNullableInt32(ord_LinkInd);
                    // PKGRefXSETID, like ParentXSetId and LinkInd, goes through the nullable Int32
                    // getter rather than plain GetInt32.
                    row.PKGRefXSETID = rawReader.GetNullableInt32(ord_PKGRefXSETID);
                    row.DrvTcd = rawReader.GetDefaultableString(ord_DrvTcd);
                    row.RelationshipTACd = rawReader.GetDefaultableString(ord_RelationshipTACd);
                    row.ResdCustodyInd = rawReader.GetDefaultableString(ord_ResdCustodyInd);
                    row.OccupationClsCd = rawReader.GetDefaultableString(ord_OccupationClsCd);
                    row.DrvTrainingCd = rawReader.GetDefaultableString(ord_DrvTrainingCd);
                    row.GoodStudentCd = rawReader.GetDefaultableString(ord_GoodStudentCd);
                    row.DistStudentInd = rawReader.GetDefaultableString(ord_DistStudentInd);
                    row.DefensiveDrvCd = rawReader.GetDefaultableString(ord_DefensiveDrvCd);
                    row.MatureDrvInd = rawReader.GetDefaultableString(ord_MatureDrvInd);
                    row.RestrictedInd = rawReader.GetDefaultableString(ord_RestrictedInd);
                    row.GoodDrvInd = rawReader.GetDefaultableString(ord_GoodDrvInd);
                    // This date and each of the following dates up to DefensiveDrvExpDt, plus
                    // ReinstatementDt, use the nullable DateTime getter.
                    row.GoodStudentDt = rawReader.GetNullableDateTime(ord_GoodStudentDt);
                    row.DrvTCDt = rawReader.GetNullableDateTime(ord_DrvTCDt);
                    row.DefensiveDrvDt = rawReader.GetNullableDateTime(ord_DefensiveDrvDt);
                    row.MatureDrvDt = rawReader.GetNullableDateTime(ord_MatureDrvDt);
                    row.GoodStudentExpDt = rawReader.GetNullableDateTime(ord_GoodStudentExpDt);
                    row.MatureDrvExpDt = rawReader.GetNullableDateTime(ord_MatureDrvExpDt);
                    row.DefensiveDrvExpDt = rawReader.GetNullableDateTime(ord_DefensiveDrvExpDt);
                    // The assigned-risk, suspension and impairment columns are copied as plain
                    // strings; this loader applies no lookup to the code values.
                    row.DrvAssignedRiskInd = rawReader.GetDefaultableString(ord_DrvAssignedRiskInd);
                    row.AssignedRiskReasonCd = rawReader.GetDefaultableString(ord_AssignedRiskReasonCd);
                    row.SuspendedRevokedInd = rawReader.GetDefaultableString(ord_SuspendedRevokedInd);
                    row.SuspensionReasonCd = rawReader.GetDefaultableString(ord_SuspensionReasonCd);
                    row.PhysicallyImpairedInd = rawReader.GetDefaultableString(ord_PhysicallyImpairedInd);
                    row.ReinstatementDt = rawReader.GetNullableDateTime(ord_ReinstatementDt);
                    table.Add(row);
                }
            }

            // The table is returned through the XSetTableBase return type that the base override
            // declares, so callers see it through that base type.
            return table;
        }
    }
}
