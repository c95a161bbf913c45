/*
 * Loads every XSETCompanyUnique row for one XSET header into a table of CompanyUniqueRow objects.
 * Unlike the other loaders here, it reads no ParentXSETID or LinkInd. Each row instead holds two
 * nullable references, RefXSETID and PKGRefXSetID, alongside a group name and raw text data.
 */
namespace PxeServices.Insurance.Policy.XSet
{
    using System.Data.SqlClient;
    using SISNetUtilities;

    public class CompanyUniqueLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CompanyUniqueRow> table = new XSetTable<CompanyUniqueRow>();

            SqlCommand command = new SqlCommand(
                @"SELECT XSetID, RefXSETID, PKGRefXSetID, GroupName, RawData
                FROM XSETCompanyUnique
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter paramXSETHeaderID = command.Parameters.Add("@XSETHeaderID", System.Data.SqlDbType.Int);
            paramXSETHeaderID.Value = xsetHeaderID;

            using (System.Data.IDataReader reader = database.ExecuteReader(command))
            {
                int xsetIDColumnOrdinal = reader.GetOrdinal("XSetID");
                int refXSETIDColumnOrdinal = reader.GetOrdinal("RefXSETID");
                int pKGRefXSetIDColumnOrdinal = reader.GetOrdinal("PKGRefXSetID");
                int groupNameColumnOrdinal = reader.GetOrdinal("GroupName");
                int rawDataColumnOrdinal = reader.GetOrdinal("RawData");

                while (reader.Read())
                {
                    CompanyUniqueRow row = new CompanyUniqueRow();
                    row.XSetID = reader.GetInt32(xsetIDColumnOrdinal);
                    // Both reference columns use the nullable integer getter, so a row can carry
                    // neither, one or both references. Only XSetID is read as required.
                    row.RefXSETID = reader.GetNullableInt32(refXSETIDColumnOrdinal);
                    row.PKGRefXSetID = reader.GetNullableInt32(pKGRefXSetIDColumnOrdinal);
                    row.GroupName = reader.GetDefaultableString(groupNameColumnOrdinal);
                    row.RawData = reader.GetDefaultableString(rawDataColumnOrdinal);
                    table.Add(row);
                }
            }

            return table;

        }
    }
}
