/*
 * Reads every XSETCommlPropSpecificRating row that belongs to one XSet header and returns them as
 * a typed table. Load builds a SELECT filtered on the header ID and runs it through the supplied
 * CDatabase. It resolves each column's ordinal once, then copies each record onto a new
 * CommlPropSpecificRatingRow and appends it in reader order. A header with no matching rows gives
 * an empty table.
 */
using System.Data;
using PxeServices;

using System.Data.SqlClient;
using SISNetUtilities;


namespace PxeServices.Insurance.Policy.XSet
{
    public class CommlPropSpecificRatingLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CommlPropSpecificRatingRow> table = new XSetTable<CommlPropSpecificRatingRow>();
			SqlCommand cmd = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, BldgRt, PersonalPropertyRt, Grp2Symbol, Grp2Multiplier, PublishedAtCoInsPct, RtEffDt
                                        FROM XSETCommlPropSpecificRating
                                        WHERE XSETHeaderID = @XSETHeaderID");

            // The header ID is bound as a typed Int parameter rather than spliced into the SQL
            // text, so the command text is identical for every header.
            SqlParameter param = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
            param.Value = xsetHeaderID;
            
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                
                // Ordinals are resolved once before the loop, so each row reads by index. Because
                // the lookup is by name, a column missing from the SELECT list fails here, before
                // any row is built.
                int XSetIDOrdinal = reader.GetOrdinal("XSetID");
                int ParentXSETIDOrdinal = reader.GetOrdinal("ParentXSETID");
                int LinkIndOrdinal = reader.GetOrdinal("LinkInd");
                int BldgRtOrdinal = reader.GetOrdinal("BldgRt");
                int PersonalPropertyRtOrdinal = reader.GetOrdinal("PersonalPropertyRt");
                int Grp2SymbolOrdinal = reader.GetOrdinal("Grp2Symbol");
                int Grp2MultiplierOrdinal = reader.GetOrdinal("Grp2Multiplier");
                int PublishedAtCoInsPctOrdinal = reader.GetOrdinal("PublishedAtCoInsPct");
                int RtEffDtOrdinal = reader.GetOrdinal("RtEffDt");

                while (reader.Read())
                {
                    CommlPropSpecificRatingRow row = new CommlPropSpecificRatingRow();

                    // XSetID is the only column read with the plain GetInt32 rather than a
                    // nullable or defaultable helper, so it is the one field this mapping treats
                    // as non-nullable.
                    row.XSetID = reader.GetInt32(XSetIDOrdinal);
                    row.ParentXSETID = reader.GetNullableInt32(ParentXSETIDOrdinal);
                    row.LinkInd = reader.GetNullableInt32(LinkIndOrdinal);
                    row.BldgRt = reader.GetNullableDecimal(BldgRtOrdinal);
                    row.PersonalPropertyRt = reader.GetNullableDecimal(PersonalPropertyRtOrdinal);
                    row.Grp2Symbol = reader.GetDefaultableString(Grp2SymbolOrdinal);
                    row.Grp2Multiplier = reader.GetNullableDecimal(Grp2MultiplierOrdinal);
                    row.PublishedAtCoInsPct = reader.GetNullableDecimal(PublishedAtCoInsPctOrdinal);
                    row.RtEffDt = reader.GetNullableDateTime(RtEffDtOrdinal);

                    table.Add(row);
                }
            }
                        
            return table;
        }
    }
}
