/*
 * Loads the XSETAttachment rows for one XSet header into an XSetTable of AttachmentRow objects. A
 * query parameterised on the header ID runs through the supplied CDatabase. Eight column ordinals
 * are resolved once, and each reader row becomes one AttachmentRow appended in reader order.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class AttachmentLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            var results = new XSetTable<AttachmentRow>();

            const string sql = 
                @"SELECT XSetID, RefXSETID, LinkInd, PKGRefXSETID, AttachmentTcd, AttachmentDesc, ResponsibilityCd, AddDesc
                FROM XSETAttachment
                WHERE XSETHeaderID = @XSETHeaderID";
            var cmd = new SqlCommand(sql);
            SqlParameter headerIDParam = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            headerIDParam.Value = xsetHeaderID;

            // The using block disposes the reader whether the loop completes or a read throws.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                int xsetIDCol = reader.GetOrdinal("XSetID"); 
                int refXSETIDCol = reader.GetOrdinal("RefXSETID"); 
                int linkIndCol = reader.GetOrdinal("LinkInd"); 
                // GetOrdinal looks this column up as PKGRefXSETID, the casing used in the SELECT
                // list.
                int pKGRefXSETIDCol = reader.GetOrdinal("PKGRefXSETID"); 
                int attachmentTcdCol = reader.GetOrdinal("AttachmentTcd"); 
                int attachmentDescCol = reader.GetOrdinal("AttachmentDesc"); 
                int responsibilityCdCol = reader.GetOrdinal("ResponsibilityCd"); 
                int addDescCol = reader.GetOrdinal("AddDesc"); 
                while (reader.Read())
                {
                    var xset = new AttachmentRow();
                    // XSetID is the only column without a NULL-tolerant helper; the two ID columns
                    // after it are read as nullable ints, and the four code and description
                    // columns as defaultable strings.
                    xset.XSetID = reader.GetInt32(xsetIDCol); 
                    xset.RefXSETID = reader.GetNullableInt32(refXSETIDCol); 
                    xset.LinkInd = reader.GetNullableInt32(linkIndCol); 
                    xset.PKGRefXSETID = reader.GetNullableInt32(pKGRefXSETIDCol); 
                    xset.AttachmentTcd = reader.GetDefaultableString(attachmentTcdCol); 
                    xset.AttachmentDesc = reader.GetDefaultableString(attachmentDescCol); 
                    xset.ResponsibilityCd = reader.GetDefaultableString(responsibilityCdCol); 
                    xset.AddDesc = reader.GetDefaultableString(addDescCol); 
                    results.Add(xset);
                }
            }

            return results;
        }
    }
}
