/*
 * Loads every license record stored under one XSET header into an XSetTable of LicenseInfoRow
 * objects and returns it through the loader base type. A single parameterized query fetches the
 * rows. Column ordinals are resolved once, and then each reader record is copied field by field
 * into a new row, in the order the reader yields them. Nothing is kept between calls, so each Load
 * runs a fresh query against the CDatabase it is given.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data;
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class LicenseInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<LicenseInfoRow> licenseInfoTable = new XSetTable<LicenseInfoRow>();

            SqlCommand cmd = new SqlCommand
            (@"SELECT XSetID, ParentXSETID, LinkInd, DrvLicenseNo, StateCd, LicenseClsCd, LicensedDt, LicenseExpDt, FstLCSDt, LicenseStatus, Height, Weight, HairColor, EyeColor
                FROM XSETLicenseInfo
                WHERE XSETHeaderID = @XSETHeaderID");
            
            // The header ID is bound as a typed Int parameter rather than pasted into the SQL
            // text, so this name must stay identical to the @XSETHeaderID placeholder in the WHERE
            // clause.
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            param.Value = xsetHeaderID;

            // The using block disposes the reader both when the loop finishes and when a field
            // conversion throws partway through; in the failing case no partial table is returned.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Ordinals are looked up by name once, before the loop, so the SELECT list may be
                // reordered freely; removing a column from the SELECT makes GetOrdinal throw here
                // before any row is read.
                int xsetIDIndex = reader.GetOrdinal("XSetID");
                int parentXSETIDIndex = reader.GetOrdinal("ParentXSETID");
                int linkIndIndex = reader.GetOrdinal("LinkInd");
                int drvLicenseNoIndex = reader.GetOrdinal("DrvLicenseNo");
                int stateCdIndex = reader.GetOrdinal("StateCd");
                int licenseClsCdIndex = reader.GetOrdinal("LicenseClsCd");
                int licensedDtIndex = reader.GetOrdinal("LicensedDt");
                int licenseExpDtIndex = reader.GetOrdinal("LicenseExpDt");
                int fstLCSDtIndex = reader.GetOrdinal("FstLCSDt");
                int licenseStatusIndex = reader.GetOrdinal("LicenseStatus");
                int heightIndex = reader.GetOrdinal("Height");
                int weightIndex = reader.GetOrdinal("Weight");
                int hairColorIndex = reader.GetOrdinal("HairColor");
                int eyeColorIndex = reader.GetOrdinal("EyeColor");

                // When the header has no license rows, the body never runs and an empty table is
                // returned.
                while (reader.Read())
                {
                    LicenseInfoRow newRow = new LicenseInfoRow();
                    // XSetID alone uses the plain GetInt32 rather than a nullable helper, so this
                    // code expects the column to hold a value on every row.
                    newRow.XSetID = reader.GetInt32(xsetIDIndex);
                    newRow.ParentXSETID = reader.GetNullableInt32(parentXSETIDIndex);
                    newRow.LinkInd = reader.GetNullableInt32(linkIndIndex);
                    newRow.DrvLicenseNo = reader.GetDefaultableString(drvLicenseNoIndex);
                    newRow.StateCd = reader.GetDefaultableString(stateCdIndex);
                    newRow.LicenseClsCd = reader.GetDefaultableString(licenseClsCdIndex);
                    newRow.LicensedDt = reader.GetNullableDateTime(licensedDtIndex);
                    newRow.LicenseExpDt = reader.GetNullableDateTime(licenseExpDtIndex);
                    newRow.FstLCSDt = reader.GetNullableDateTime(fstLCSDtIndex);
                    newRow.LicenseStatus = reader.GetDefaultableString(licenseStatusIndex);
                    newRow.Height = reader.GetNullableInt32(heightIndex);
                    newRow.Weight = reader.GetNullableInt32(weightIndex);
                    newRow.HairColor = reader.GetDefaultableString(hairColorIndex);
                    newRow.EyeColor = reader.GetDefaultableString(eyeColorIndex);

                    licenseInfoTable.Add(newRow);
                }
            }
            return licenseInfoTable;
        }
    }
}
