/*
 * Loads the XSETSCAPLocationInfo records for one XSET header and returns them as an XSetTable of
 * SCAPLocationInfoRow. The query is filtered by a typed header id parameter. Ordinals are resolved
 * once, and then each record is copied into a new row and appended. This table links records
 * through RefXSETID and PKGRefXSETID rather than a ParentXSETID column. An empty result gives an
 * empty table.
 */
using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class SCAPLocationInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<SCAPLocationInfoRow> xsetSCAPLocationInfo
                = new XSetTable<SCAPLocationInfoRow>();
            // The query has no ORDER BY, so rows keep the server's order. Each column named here
            // needs a matching GetOrdinal call and assignment below.
            SqlCommand command = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, PredominantLocInd, InterestCd, YrBuilt, SurroundExposures, OperOccupancy, NatureBusinessCD
                FROM XSETSCAPLocationInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            SqlParameter xsetHeaderIDParameter = command.Parameters.Add(
                "@XSETHeaderID", System.Data.SqlDbType.Int);
            xsetHeaderIDParameter.Value = xsetHeaderID;

            using (System.Data.IDataReader dataReader = database.ExecuteReader(command))
            {
                // Name lookups happen once before the loop. Any name absent from the SELECT list
                // makes GetOrdinal throw before the first row is read.
                int ordinalXSETID = dataReader.GetOrdinal("XSetID");
                int ordinalRefXSETID = dataReader.GetOrdinal("RefXSETID");
                int ordinalLinkInd = dataReader.GetOrdinal("LinkInd");
                int ordinalPKGRefXSETID = dataReader.GetOrdinal("PKGRefXSETID");
                int ordinalPredominantLocInd = dataReader.GetOrdinal("PredominantLocInd");
                int ordinalInterestCd = dataReader.GetOrdinal("InterestCd");
                int ordinalYrBuilt = dataReader.GetOrdinal("YrBuilt");
                int ordinalSurroundExposures = dataReader.GetOrdinal("SurroundExposures");
                int ordinalOperOccupancy = dataReader.GetOrdinal("OperOccupancy");
                int ordinalNatureBusinessCD = dataReader.GetOrdinal("NatureBusinessCD");

                while (dataReader.Read())
                {
                    SCAPLocationInfoRow xsetSCAPLocationInfoRow = new SCAPLocationInfoRow();
                    // XSetID is read with GetInt32 and must therefore be non-NULL. RefXSETID,
                    // LinkInd and PKGRefXSETID use the nullable Int32 helper.
                    xsetSCAPLocationInfoRow.XSetID = dataReader.GetInt32(ordinalXSETID);
                    xsetSCAPLocationInfoRow.RefXSETID = dataReader.GetNullableInt32(ordinalRefXSETID);
                    xsetSCAPLocationInfoRow.LinkInd = dataReader.GetNullableInt32(ordinalLinkInd);
                    xsetSCAPLocationInfoRow.PKGRefXSETID = dataReader.GetNullableInt32(ordinalPKGRefXSETID);
                    xsetSCAPLocationInfoRow.PredominantLocInd = dataReader.GetDefaultableString(ordinalPredominantLocInd);
                    xsetSCAPLocationInfoRow.InterestCd = dataReader.GetDefaultableString(ordinalInterestCd);
                    // YrBuilt is read through the Int16 helper rather than the Int32 one used for
                    // the id columns.
                    xsetSCAPLocationInfoRow.YrBuilt = dataReader.GetNullableInt16(ordinalYrBuilt);
                    xsetSCAPLocationInfoRow.SurroundExposures = dataReader.GetDefaultableString(ordinalSurroundExposures);
                    xsetSCAPLocationInfoRow.OperOccupancy = dataReader.GetDefaultableString(ordinalOperOccupancy);
                    xsetSCAPLocationInfoRow.NatureBusinessCD = dataReader.GetDefaultableString(ordinalNatureBusinessCD);

                    // A row is added only once all ten fields are set.
                    xsetSCAPLocationInfo.Add(xsetSCAPLocationInfoRow);
                }
            }

            return xsetSCAPLocationInfo;
        }
    }
}
