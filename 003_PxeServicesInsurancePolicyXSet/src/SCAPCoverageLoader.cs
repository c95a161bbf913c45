/*
 * Reads the XSETSCAPCoverage records for one XSET header into an XSetTable of SCAPCoverageRow. It
 * binds the header id as an Int parameter and looks up the eight column ordinals once. Each record
 * becomes a new row appended in the order the reader returns it. No matching records leaves the
 * table empty.
 */
using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class SCAPCoverageLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<SCAPCoverageRow> xsetSCAPCoverage
                = new XSetTable<SCAPCoverageRow>();
            // Besides XSetID, each record carries two other id columns, ParentXSETID and
            // PKGRefXSETID, and both are read as nullable Int32.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, PKGRefXSETID, Seq, LimitAmt, CurTermAmt, RtgMod
                FROM XSETSCAPCoverage
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIDParameter = command.Parameters.Add(
                "@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParameter.Value = xsetHeaderID;

            using (System.Data.IDataReader dataReader = database.ExecuteReader(command))
            {
                // GetOrdinal throws here if any of these names is missing from the SELECT list
                // above.
                int ordinalXSETID = dataReader.GetOrdinal("XSetID");
                int ordinalParentXSETID = dataReader.GetOrdinal("ParentXSETID");
                int ordinalLinkInd = dataReader.GetOrdinal("LinkInd");
                int ordinalPKGRefXSETID = dataReader.GetOrdinal("PKGRefXSETID");
                int ordinalSeq = dataReader.GetOrdinal("Seq");
                int ordinalLimitAmt = dataReader.GetOrdinal("LimitAmt");
                int ordinalCurTermAmt = dataReader.GetOrdinal("CurTermAmt");
                int ordinalRtgMod = dataReader.GetOrdinal("RtgMod");

                while (dataReader.Read())
                {
                    SCAPCoverageRow xsetSCAPCoverageRow = new SCAPCoverageRow();
                    // A NULL XSetID makes GetInt32 throw and ends the whole load. The remaining
                    // columns all go through the nullable helpers.
                    xsetSCAPCoverageRow.XSetID = dataReader.GetInt32(ordinalXSETID);
                    xsetSCAPCoverageRow.ParentXSETID = dataReader.GetNullableInt32(ordinalParentXSETID);
                    xsetSCAPCoverageRow.LinkInd = dataReader.GetNullableInt32(ordinalLinkInd);
                    xsetSCAPCoverageRow.PKGRefXSETID = dataReader.GetNullableInt32(ordinalPKGRefXSETID);
                    xsetSCAPCoverageRow.Seq = dataReader.GetNullableInt32(ordinalSeq);
                    // The three amount-like columns, LimitAmt, CurTermAmt and RtgMod, are each
                    // read as nullable decimals.
                    xsetSCAPCoverageRow.LimitAmt = dataReader.GetNullableDecimal(ordinalLimitAmt);
                    xsetSCAPCoverageRow.CurTermAmt = dataReader.GetNullableDecimal(ordinalCurTermAmt);
                    xsetSCAPCoverageRow.RtgMod = dataReader.GetNullableDecimal(ordinalRtgMod);

                    xsetSCAPCoverage.Add(xsetSCAPCoverageRow);
                }
            }

            return xsetSCAPCoverage;
        }
    }
}
