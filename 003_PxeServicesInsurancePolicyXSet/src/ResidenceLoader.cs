/*
 * Loads every XSETResidence record stored under one XSET header and returns them as an XSetTable
 * of ResidenceRow objects. Load builds a SELECT with the header id as a parameter and runs it
 * through the supplied CDatabase. It looks up each column's ordinal once, then copies every record
 * into a new ResidenceRow and appends it to the table. A header with no residence records yields
 * an empty table, not null. The reader is disposed when the using block ends, including when a
 * read throws partway through.
 */
using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class ResidenceLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            // The table exists before the query runs, so if no record matches, the loop never
            // executes and this empty instance is what gets returned.
            XSetTable<ResidenceRow> xsetResidence
                = new XSetTable<ResidenceRow>();
            // There is no ORDER BY, so rows reach the table in whatever order the server returns
            // them. Adding a field means changing three places together: this column list, the
            // ordinal lookups and the assignments.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, ResdTcd, ResdOwnLeaseCd, TotalVeh, HouseHoldIncome, NumResd, CurResdYrs, PrevResdYrs, CurResdDT, PrevResdDT, AutoClubMemberInd, NumResdRelatives, NumNamedIndividual, UMPDRejectionInd, UnderInsMRInd
                FROM XSETResidence
                WHERE XSETHeaderID = @XSETHeaderID");
            // The header id is bound as a typed Int parameter rather than concatenated into the
            // SQL text.
            SqlParameter xsetHeaderIDParameter = command.Parameters.Add(
                "@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParameter.Value = xsetHeaderID;

            using (System.Data.IDataReader dataReader = database.ExecuteReader(command))
            {
                // Ordinals are resolved by name before the loop, so each row is read by index. If
                // a name here is missing from the SELECT list, GetOrdinal throws at this point,
                // before any row is read.
                int ordinalXSETID = dataReader.GetOrdinal("XSetID");
                int ordinalParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int ordinalLinkInd = dataReader.GetOrdinal("LinkInd");
                int ordinalResdTcd = dataReader.GetOrdinal("ResdTcd");
                int ordinalResdOwnLeaseCd = dataReader.GetOrdinal("ResdOwnLeaseCd");
                int ordinalTotalVeh = dataReader.GetOrdinal("TotalVeh");
                int ordinalHouseHoldIncome = dataReader.GetOrdinal("HouseHoldIncome");
                int ordinalNumResd = dataReader.GetOrdinal("NumResd");
                int ordinalCurResdYrs = dataReader.GetOrdinal("CurResdYrs");
                int ordinalPrevResdYrs = dataReader.GetOrdinal("PrevResdYrs");
                int ordinalCurResdDT = dataReader.GetOrdinal("CurResdDT");
                int ordinalPrevResdDT = dataReader.GetOrdinal("PrevResdDT");
                int ordinalAutoClubMemberInd = dataReader.GetOrdinal("AutoClubMemberInd");
                int ordinalNumResdRelatives = dataReader.GetOrdinal("NumResdRelatives");
                int ordinalNumNamedIndividual = dataReader.GetOrdinal("NumNamedIndividual");
                int ordinalUMPDRejectionInd = dataReader.GetOrdinal("UMPDRejectionInd");
                int ordinalUnderInsMRInd = dataReader.GetOrdinal("UnderInsMRInd");

                while (dataReader.Read())
                {
                    ResidenceRow xsetResidenceRow = new ResidenceRow();
                    // XSetID is read with GetInt32, so a NULL there fails the whole load. A NULL
                    // parent leaves ParentXSETID at its default; every other column tolerates NULL.
                    xsetResidenceRow.XSetID = dataReader.GetInt32(ordinalXSETID);
                    if (!dataReader.IsDBNull(ordinalParentXSETID))
                        xsetResidenceRow.ParentXSETID = dataReader.GetInt32(ordinalParentXSETID);
                    xsetResidenceRow.LinkInd = dataReader.GetNullableInt32(ordinalLinkInd);
                    xsetResidenceRow.ResdTcd = dataReader.GetDefaultableString(ordinalResdTcd);
                    xsetResidenceRow.ResdOwnLeaseCd = dataReader.GetDefaultableString(ordinalResdOwnLeaseCd);
                    xsetResidenceRow.TotalVeh = dataReader.GetNullableByte(ordinalTotalVeh);
                    xsetResidenceRow.HouseHoldIncome = dataReader.GetNullableInt32(ordinalHouseHoldIncome);
                    xsetResidenceRow.NumResd = dataReader.GetNullableByte(ordinalNumResd);
                    xsetResidenceRow.CurResdYrs = dataReader.GetNullableByte(ordinalCurResdYrs);
                    xsetResidenceRow.PrevResdYrs = dataReader.GetNullableByte(ordinalPrevResdYrs);
                    xsetResidenceRow.CurResdDT = dataReader.GetNullableDateTime(ordinalCurResdDT);
                    xsetResidenceRow.PrevResdDT = dataReader.GetNullableDateTime(ordinalPrevResdDT);
                    xsetResidenceRow.AutoClubMemberInd = dataReader.GetDefaultableString(ordinalAutoClubMemberInd);
                    xsetResidenceRow.NumResdRelatives = dataReader.GetNullableByte(ordinalNumResdRelatives);
                    xsetResidenceRow.NumNamedIndividual = dataReader.GetNullableByte(ordinalNumNamedIndividual);
                    xsetResidenceRow.UMPDRejectionInd = dataReader.GetDefaultableString(ordinalUMPDRejectionInd);
                    xsetResidenceRow.UnderInsMRInd = dataReader.GetDefaultableString(ordinalUnderInsMRInd);

                    // A row is added only after all of its fields have been read. An exception
                    // midway through a record therefore never leaves a half-filled row in the
                    // table, though it still aborts the whole load.
                    xsetResidence.Add(xsetResidenceRow);
                }
            }

            return xsetResidence;
        }
    }
}
