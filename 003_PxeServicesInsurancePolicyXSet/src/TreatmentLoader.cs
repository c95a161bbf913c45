/*
 * Reads all XSETTreatment rows that belong to one XSET header and returns them as a typed
 * XSetTable of TreatmentRow, exposed through the XSetTableBase override. The query runs through
 * CDatabase. Column ordinals are resolved once, and each record is then copied field by field into
 * a new row.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class TreatmentLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var table = new XSetTable<TreatmentRow>();

            const string sql = @"SELECT XSetID, ParentXSETID, LinkInd, TestTcd, TreatmentCd, LastTreatmentDt, FreqCd, AdminCd, Dosage
                FROM XSETTreatment
                WHERE XSETHeaderID = @XSETHeaderID";

            // The command carries only its text and the header parameter; CDatabase.ExecuteReader
            // below is what runs it.
            SqlCommand cmd = new SqlCommand(sql);
            SqlParameter parameter = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            parameter.Value = xsetHeaderID;

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Columns are found by name once, before the loop. Reordering the SELECT list is
                // therefore harmless, but a name missing from it makes GetOrdinal throw before any
                // row is read.
                int idxXSetID = reader.GetOrdinal("XSetID");
                int idxParentXSETID = reader.GetOrdinal("ParentXSETID");
                int idxLinkInd = reader.GetOrdinal("LinkInd");
                int idxTestTcd = reader.GetOrdinal("TestTcd");
                int idxTreatmentCd = reader.GetOrdinal("TreatmentCd");
                int idxLastTreatmentDt = reader.GetOrdinal("LastTreatmentDt");
                int idxFreqCd = reader.GetOrdinal("FreqCd");
                int idxAdminCd = reader.GetOrdinal("AdminCd");
                int idxDosage = reader.GetOrdinal("Dosage");

                while (reader.Read())
                {
                    var row = new TreatmentRow();
                    // XSetID is the only column read with the plain GetInt32, so a NULL there
                    // throws instead of being carried through.
                    row.XSetID = reader.GetInt32(idxXSetID);
                    row.ParentXSETID = reader.GetNullableInt32(idxParentXSETID);
                    row.LinkInd = reader.GetNullableInt32(idxLinkInd);
                    row.TestTcd = reader.GetDefaultableString(idxTestTcd);
                    row.TreatmentCd = reader.GetDefaultableString(idxTreatmentCd);
                    row.LastTreatmentDt = reader.GetNullableDateTime(idxLastTreatmentDt);
                    row.FreqCd = reader.GetDefaultableString(idxFreqCd);
                    row.AdminCd = reader.GetDefaultableString(idxAdminCd);
                    row.Dosage = reader.GetDefaultableString(idxDosage);

                    table.Add(row);
                }
            }

            // If the header has no treatment rows, the loop never runs and an empty table is
            // returned.
            return table;
        }
    }
}
