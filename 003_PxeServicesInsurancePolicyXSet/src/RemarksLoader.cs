/*
 * Loads the XSETRemarks records of one XSET header into an XSetTable of RemarksRow objects. Load
 * runs one parameterized SELECT through the given CDatabase and caches nine column ordinals. It
 * then copies each record into a new row, appended in reader order. Besides RefXSETID, the table
 * carries a PkgRefXSETID link column.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class RemarksLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<RemarksRow> table = new XSetTable<RemarksRow>();
            SqlCommand selectCommand = new SqlCommand(@"SELECT XSetID, RefXSETID, LinkInd, PkgRefXSETID, NodeName, RemarkNo, RemarkImpactInd, DataElement, RemarkText
                FROM XSETRemarks
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter param = selectCommand.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            using (IDataReader reader = database.ExecuteReader(selectCommand))
            {
                // Each ordinal is found once, before the loop. A name missing from the result set
                // makes GetOrdinal throw before any row is read.
                int indXSetID = reader.GetOrdinal("XSetID");
                int indRefXSETID = reader.GetOrdinal("RefXSETID");
                int indLinkInd = reader.GetOrdinal("LinkInd");
                int indPkgRefXSETID = reader.GetOrdinal("PkgRefXSETID");
                int indNodeName = reader.GetOrdinal("NodeName");
                int indRemarkNo = reader.GetOrdinal("RemarkNo");
                int indRemarkImpactInd = reader.GetOrdinal("RemarkImpactInd");
                int indDataElement = reader.GetOrdinal("DataElement");
                int indRemarkText = reader.GetOrdinal("RemarkText");

                while (reader.Read())
                {
                    RemarksRow row = new RemarksRow();
                    row.XSetID = reader.GetInt32(indXSetID);
                    row.RefXSETID = reader.GetNullableInt32(indRefXSETID);
                    row.LinkInd = reader.GetNullableInt32(indLinkInd);
                    row.PkgRefXSETID = reader.GetNullableInt32(indPkgRefXSETID);
                    row.NodeName = reader.GetDefaultableString(indNodeName);
                    // RemarkNo is read with the string helper rather than an integer one.
                    row.RemarkNo = reader.GetDefaultableString(indRemarkNo);
                    row.RemarkImpactInd = reader.GetDefaultableString(indRemarkImpactInd);
                    row.DataElement = reader.GetDefaultableString(indDataElement);
                    // RemarkText, like the other text columns, goes through the defaultable string
                    // helper.
                    row.RemarkText = reader.GetDefaultableString(indRemarkText);

                    table.Add(row);
                }
            }

            // An empty result gives an empty table, not null.
            return table;
        }
    }
}
